/*
 * Base for drawable shapes that build their geometry on the CPU and copy it to the graphics
 * device. Callers add vertices (position, normal, colour) and 16-bit indices to lists. SetData
 * then raises Loaded, grows or reuses the vertex and index buffers, uploads the lists and works
 * out primitiveCount from the primitive type. Present, which each derived class supplies, is
 * called once a frame by XSence.Apply. ClearBuffer empties the lists and raises UnLoaded, and
 * Transform bakes a matrix into the stored vertices.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace XnaCanvas
{

    public abstract class XObject
    {
        protected VertexBuffer vbuffer;
        protected IndexBuffer ibuffer;
        public BasicEffect effect;
        /// <summary>
        /// Neither list is created here; both must exist before AddVertex, AddIndex, ClearVertex or
        /// SetData runs.
        /// </summary>
        protected internal List<VertexPositionNormalColor> vertices;
        protected List<ushort> indices;
        /// <summary>
        /// primitiveCountType is how many vertices or indices one list primitive takes (2 for
        /// lines, 3 for triangles). primitiveCount holds the result of the last SetData upload.
        /// </summary>
        protected int primitiveCountType = 3, primitiveCount = 0;
        PrimitiveType primitiveType;
        /// <summary>
        /// Set by XSence.Add to the scene that holds this object.
        /// </summary>
        internal XSence xsence;
        /// <summary>
        /// 是否是动态的顶点数据
        /// </summary>
        protected bool isDynamicIV = false;
        public virtual Microsoft.Xna.Framework.Matrix World
        {
            get;
            set;
        }
        public abstract void Present();
        /// <summary>
        /// 图元类型
        /// </summary>
        public PrimitiveType PrimitivType
        {
            get
            {
                return primitiveType;
            }

            set
            {
                primitiveType = value;
                // Any other primitive type leaves the divisor from before; unset, the type is
                // TriangleList, whose divisor is 3.
                switch (value)
                {
                    case PrimitiveType.LineList: primitiveCountType = 2; break;
                    case PrimitiveType.LineStrip: primitiveCountType = 2; break;
                    case PrimitiveType.TriangleList: primitiveCountType = 3; break;
                    case PrimitiveType.TriangleStrip: primitiveCountType = 3; break;
                }
            }
        }
        /// <summary>
        /// xna 颜色值
        /// </summary>
        protected Vector4 XColor { get; set; }
        public void SetColor(float r, float g, float b, float a)
        {
            XColor = new Vector4(r, g, b, a);
        }
        protected XObject()
        {

            // Built on the shared XSence.Device, so an object can be made only once that static
            // holds a device. Vertex colours are enabled so that each vertex's own colour is
            // drawn.
            effect = new BasicEffect(XSence.Device);
            effect.VertexColorEnabled = true;
            World = Microsoft.Xna.Framework.Matrix.Identity;
        }
        public void AddVertex(Vector3 pos, Vector3 normal, Vector4? color = null)
        {
            // Without a colour argument the current XColor is used; before any SetColor call, that
            // is the zero vector, which is transparent black.
            color = color ?? XColor;
            vertices.Add(new VertexPositionNormalColor(pos, normal, color.Value));
        }
        public void AddVertex(Vector2 pos, Vector3 normal, Vector4? color = null)
        {
            color = color ?? XColor;
            // This overload places the 2D point on the z = 0 plane.
            vertices.Add(new VertexPositionNormalColor(new Vector3(pos.X, pos.Y, 0), normal, color.Value));
        }
        public void ClearVertex()
        {
            vertices.Clear();
        }
        public void AddIndex(int i)
        {
            // Values must lie in 0..65535 to fit the 16-bit index buffer that SetData makes.
            indices.Add((ushort)i);
        }
        public void ClearIndex()
        {
            indices.Clear();
        }
        public int IndexCount
        {
            get
            {
                return indices.Count;
            }
        }

        /// <summary>
        /// 给图形数据缓冲区赋值
        /// </summary>
        public virtual void SetData()
        {
            // Raised before the upload so that Loaded handlers can still change the vertex and
            // index lists that are copied below.
            OnLoaded();
            // A buffer is made again when there are more vertices or indices than it holds.
            if (vbuffer == null || vbuffer.VertexCount < vertices.Count)
            {
                if (vbuffer != null) vbuffer.Dispose();
                if (isDynamicIV)
                {
                    vbuffer = new DynamicVertexBuffer(XSence.Device, typeof(VertexPositionNormalColor), vertices.Count, BufferUsage.None);
                }
                else
                {
                    vbuffer = new VertexBuffer(XSence.Device, typeof(VertexPositionNormalColor), vertices.Count, BufferUsage.None);
                }
            }
            // With no vertices, the buffer and primitiveCount keep their previous contents.
            if (vertices.Count > 0)
            {
                vbuffer.SetData(vertices.ToArray());
                primitiveCount = PrimitiveCountOf(vertices.Count);
            }

            // Example with a TriangleList: a 6-index buffer and 9 indices give a new buffer of 9
            // and primitiveCount 3. Dropping later to 3 indices reuses the 9-slot buffer,
            // overwrites its start and sets primitiveCount to 1. When indices are present, their
            // count overrides the vertex-based count set above; with none, the old index buffer
            // stays as it was.
            if ((ibuffer == null || ibuffer.IndexCount < indices.Count) && indices.Count > 0)
            {
                if (ibuffer != null) ibuffer.Dispose();
                if (isDynamicIV)
                {
                    ibuffer = new DynamicIndexBuffer(XSence.Device, IndexElementSize.SixteenBits, indices.Count, BufferUsage.None);
                }
                else
                {
                    ibuffer = new IndexBuffer(XSence.Device, IndexElementSize.SixteenBits, indices.Count, BufferUsage.None);
                }
                ibuffer.SetData(indices.ToArray());
                primitiveCount = PrimitiveCountOf(indices.Count);
            }
            else if (indices.Count > 0)
            {
                ibuffer.SetData(indices.ToArray());
                primitiveCount = PrimitiveCountOf(indices.Count);
            }
        }
        /// <summary>
        /// A list takes primitiveCountType vertices or indices a primitive; a strip adds one for
        /// each after the first primitiveCountType - 1.
        /// </summary>
        int PrimitiveCountOf(int count)
        {
            // For example, 9 indices give 3 triangles as a TriangleList but 7 as a TriangleStrip.
            // 5 give 2 lines as a LineList (5 / 2 rounds down) and 4 as a LineStrip.
            if (PrimitivType == PrimitiveType.LineStrip || PrimitivType == PrimitiveType.TriangleStrip)
                return count - primitiveCountType + 1;
            return count / primitiveCountType;
        }
        /// <summary>
        /// Resets World and empties the lists but keeps the buffers, which SetData replaces only
        /// when they are too small.
        /// </summary>
        public virtual void ClearBuffer()
        {
            World = Microsoft.Xna.Framework.Matrix.Identity;
            vertices.Clear();
            indices.Clear();
            OnUnLoaded();

        }

        /// <summary>
        /// 对图形进行几何变换
        /// </summary>
        public void Transform(Microsoft.Xna.Framework.Matrix transform)
        {
            // The stored vertices are overwritten, so repeated calls compound. World is left
            // unchanged, and SetData uploads the result at once.
            for (int i = 0; i < vertices.Count; i++)
            {
                vertices[i] = vertices[i].Transform(transform);
            }
            SetData();
        }

        public event EventHandler Loaded;
        protected internal virtual void OnLoaded()
        {
            if (Loaded != null)
            {
                Loaded(this, EventArgs.Empty);
            }
        }

        public event EventHandler UnLoaded;
        protected internal virtual void OnUnLoaded()
        {
            if (UnLoaded != null)
            {
                UnLoaded(this, EventArgs.Empty);
            }

        }

        /// <summary>
        /// 获得二维向量数组
        /// </summary>
        /// <param name="ps">偶数个float</param>
        public static Vector2[] Get2(params float[] ps)
        {
            // Throws on fewer than two values or an odd count; Get2(1, 2, 3, 4) returns (1, 2) and
            // (3, 4).
            if (ps.Length < 2 || ps.Length % 2 != 0)
            {
                throw new Exception("值不在预期范围,必须是偶数个float");

            }
            int len = ps.Length;
            List<Vector2> values = new List<Vector2>();
            for (int i = 0; i < len; i += 2)
            {
                values.Add(new Vector2(ps[i], ps[i + 1]));
            }
            return values.ToArray();
        }

        /// <summary>
        /// 获得三维向量数组
        /// </summary>
        /// <param name="ps">3的倍数个float</param>
        public static Vector3[] Get3(params float[] ps)
        {
            // Get3(1, 2, 3, 4, 5, 6) returns (1, 2, 3) and (4, 5, 6); any count that is not a
            // positive multiple of 3 throws.
            if (ps.Length < 3 || ps.Length % 3 != 0)
            {
                throw new Exception("值不在预期范围,必须是整除3个float");

            }
            int len = ps.Length;
            List<Vector3> values = new List<Vector3>();
            for (int i = 0; i < len; i += 3)
            {
                values.Add(new Vector3(ps[i], ps[i + 1], ps[i + 2]));
            }
            return values.ToArray();
        }

        /// <summary>
        /// 获得四维向量数组
        /// </summary>
        /// <param name="ps">4的倍数个float</param>
        public static Vector4[] Get4(params float[] ps)
        {
            // The same rule applies to groups of four: eight values give two Vector4s, in order.
            if (ps.Length < 4 || ps.Length % 4 != 0)
            {
                throw new Exception("值不在预期范围,参数个数必须整除4");
            }
            int len = ps.Length;
            List<Vector4> values = new List<Vector4>();
            for (int i = 0; i < len; i += 4)
            {
                values.Add(new Vector4(ps[i], ps[i + 1], ps[i + 2], ps[i + 3]));
            }
            return values.ToArray();
        }

    }
}
