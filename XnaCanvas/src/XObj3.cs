/*
 * Builds indexed triangle meshes on the CPU and draws them with an effect. Every Load method calls
 * ClearBuffer, appends vertices and triangle index triples to the vertices list and the ushort
 * indices list, and calls SetData once the lists are complete. Present binds vbuffer and ibuffer
 * and takes the vertex count from vertices.Count, so the lists must not change between SetData and
 * drawing. Generators that have no analytic normals start with zero normals and call ResetNomal
 * before SetData. ResetNomal gives each vertex the normal of a triangle that uses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XnaCanvas
{
    public class XObj3 : XObject
    {
        /// <summary>
        /// The default PrimitiveType value is 0, which is TriangleList. That matches the
        /// three-index groups that every Load method writes.
        /// </summary>
        public XObj3(PrimitiveType pt = new PrimitiveType()) {
            vertices = new List<VertexPositionNormalColor>();
            indices = new List<ushort>();
            PrimitivType = pt;
        }

        /// <summary>
        /// The world matrix comes from this object, while view, projection and color come from
        /// xsence. Every pass of the current technique draws the same buffers.
        /// </summary>
        public override void Present() {
            effect.World = World;
            effect.View = xsence.viewer;
            effect.Projection = xsence.projection;
            effect.DiffuseColor = xsence.diffuseColor.ToVector3();
            // Alpha is taken from the byte alpha channel, so A = 128 gives about 0.502.
            effect.Alpha = xsence.diffuseColor.A / 255f;
            XSence.Device.SetVertexBuffer(vbuffer);
            XSence.Device.Indices = ibuffer;
            foreach (var pass in effect.CurrentTechnique.Passes)
            {
                pass.Apply();
                // The vertex range runs from 0 to vertices.Count, so the list count has to match
                // what was uploaded.
                XSence.Device.DrawIndexedPrimitives(PrimitivType, 0, 0,
                                         vertices.Count, 0, primitiveCount);
            }
        }

        /// <summary>
        /// 绘制平行多面体
        /// </summary>
        /// <param name="pattern">随角度变化的半径比例</param>
        /// <param name="hrf">随高度变化操作，比例</param>
        /// <param name="angles">每条边的夹角</param>
        /// <param name="hrs">每个高度</param>
        public void LoadParallelPolyhedronPrimitive(Func<float, float> pattern, Func<float, float> hrf, float[] angles, float[] hrs) {

            // Each ring lies at one height from hrs, and its radius at each angle is hrf(height) *
            // pattern(angle). The bottom and top caps are fans on the first and last heights, and
            // each band between neighbouring heights becomes a strip of unshared quads.
            ClearBuffer();

            var anLen = angles.Length;
            var hrsLen = hrs.Length;

            // The range check is 0 to 2π. An empty angles array makes Max throw before the check,
            // and an empty hrs fails later at hrs[0].
            if (angles.Max() > 6.2831855f || angles.Min() < 0)
            {
                throw new Exception("值不在预期范围,angles数组只能在0，到2pi之间!");
            }

            //最下面一个面
            ushort indexSize = 0;
            for (int i = 0; i < anLen; i++)
            {
                Vector3 nomal = Vector3.Zero;
                //根据底下一个面计算斜率
                float radio = hrf(hrs[0]);
                // For example, hrf(hrs[0]) = 2 and pattern(angle) = 1.5 put the vertex 3 units
                // from the z axis at that angle.
                float r = radio * pattern(angles[i]);
                var x = r * Math.Cos(angles[i]);
                var y = r * Math.Sin(angles[i]);
                var pos = new Vector3((float)x, (float)y, (float)hrs[0]);
                vertices.Add(new VertexPositionNormalColor { position = pos, normal = nomal, color = XColor });
            }
            //窗三角形
            for (int i = 0; i < anLen - 2; i++)
            {
                // This is a fan around vertex 0. With 5 angles it makes (0,1,2), (0,2,3) and
                // (0,3,4), so anLen - 2 triangles. Fewer than 3 angles make no cap.
                indices.Add(indexSize);
                indices.Add((ushort)(i + 1));
                indices.Add((ushort)(i + 2));
            }
            // indexSize now equals anLen, the first vertex of the top ring.
            indexSize = (ushort)vertices.Count;

            //最上面一个面
            for (int i = 0; i < anLen; i++)
            {
                Vector3 nomal = Vector3.Zero;
                float radio = hrf(hrs[hrs.Length - 1]);
                float r = radio * pattern(angles[i]);
                var x = r * Math.Cos(angles[i]);
                var y = r * Math.Sin(angles[i]);
                var pos = new Vector3((float)x, (float)y, (float)hrs[hrs.Length - 1]);
                vertices.Add(new VertexPositionNormalColor { position = pos, normal = nomal, color = XColor });
            }

            //窗三角形
            for (int i = 0; i < anLen - 2; i++)
            {
                // The order is the reverse of the bottom fan, so the top cap winds the other way
                // and its ResetNomal normal points the opposite way.
                indices.Add((ushort)(indexSize + i + 2));
                indices.Add((ushort)(indexSize + i + 1));
                indices.Add(indexSize);
            }

            //侧边面
            for (int i = 0; i < hrsLen - 1; i++)
            {
                for (int j = 0; j < anLen; j++)
                {
                    ////四点没法求法向量，改为拆分成两个三角形
                    var p1 = j + 1;
                    // The modulo joins the last angle back to the first, which closes the side.
                    p1 = p1 % anLen;
                    var h1 = i + 1;
                    h1 = h1 % hrsLen;

                    var radio0 = hrf(hrs[i]);
                    var r10 = radio0 * pattern(angles[j]);
                    var r20 = radio0 * pattern(angles[p1]);
                    var x10 = r10 * Math.Cos(angles[j]);
                    var x20 = r20 * Math.Cos(angles[p1]);
                    var y10 = r10 * Math.Sin(angles[j]);
                    var y20 = r20 * Math.Sin(angles[p1]);
                    Vector3 xy10 = new Vector3((float)x10, (float)y10, (float)hrs[i]);
                    Vector3 xy20 = new Vector3((float)x20, (float)y20, (float)hrs[i]);

                    Vector3 xy11, xy21;
                    //求法向量之前需要以新的拓扑 三角形 的方式下去
                    var radio1 = hrf(hrs[h1]);
                    var r11 = radio1 * pattern(angles[j]);
                    var r21 = radio1 * pattern(angles[p1]);
                    var x11 = r11 * Math.Cos(angles[j]);
                    var x21 = r21 * Math.Cos(angles[p1]);
                    var y11 = r11 * Math.Sin(angles[j]);
                    var y21 = r21 * Math.Sin(angles[p1]);
                    xy11 = new Vector3((float)x11, (float)y11, (float)hrs[h1]);
                    xy21 = new Vector3((float)x21, (float)y21, (float)hrs[h1]);

                    Vector3 nomal = Vector3.Zero;

                    // The indices are taken before the four vertices are appended. vertices.Count
                    // + 0, 1, 2 and 3 become xy10, xy20, xy11 and xy21, which gives triangles
                    // (xy11, xy20, xy10) and (xy11, xy21, xy20). The quad's vertices are not
                    // shared with its neighbours, so each quad gets its own flat normal.
                    indices.Add((ushort)(vertices.Count + 2));
                    indices.Add((ushort)(vertices.Count + 1));
                    indices.Add((ushort)(vertices.Count));
                    indices.Add((ushort)(vertices.Count + 2));
                    indices.Add((ushort)(vertices.Count + 3));
                    indices.Add((ushort)(vertices.Count + 1));

                    vertices.Add(new VertexPositionNormalColor(xy10, nomal, XColor));
                    vertices.Add(new VertexPositionNormalColor(xy20, nomal, XColor));
                    vertices.Add(new VertexPositionNormalColor(xy11, nomal, XColor));
                    vertices.Add(new VertexPositionNormalColor(xy21, nomal, XColor));
                }
            }

            // Vertex total is 2·anLen + 4·anLen·(hrsLen − 1): for 4 angles and 3 heights that is 8
            // + 32 = 40. The indices are ushort, so counts past 65535 wrap when cast.
            ResetNomal();
            SetData();
        }

        /// <summary>
        /// 绘制平行多面体
        /// </summary>
        /// <param name="biannum">顶点数</param>
        /// <param name="r">底面半径</param>
        /// <param name="h">高度</param>
        public void LoadParallelPolyhedronPrimitive(int biannum = 5, float r = 1f, float h = 1f)
        {
            ClearBuffer();

            //算出必要的数据
            float[] angles = new float[biannum];
            for (int i = 0; i < biannum; i++)
            {
                // The angles are evenly spaced: biannum = 5 gives steps of 2π/5, about 1.2566 rad.
                // This overload is a regular prism of radius r from z = 0 to z = h.
                angles[i] = 2 * (float)Math.PI * i / biannum;
            }

            var anLen = angles.Length;

            //最下面一个面
            ushort indexSize = 0;
            for (int i = 0; i < anLen; i++)
            {
                Vector3 nomal = Vector3.Zero;
                var x = r * Math.Cos(angles[i]);
                var y = r * Math.Sin(angles[i]);
                var pos = new Vector3((float)x, (float)y, 0);
                vertices.Add(new VertexPositionNormalColor { position = pos, normal = nomal, color = XColor });
            }
            //窗三角形
            for (int i = 0; i < anLen - 2; i++)
            {
                // The bottom cap is a fan from vertex 0, as in the overload above. A biannum below
                // 3 adds no cap triangles.
                indices.Add(indexSize);
                indices.Add((ushort)(i + 1));
                indices.Add((ushort)(i + 2));
            }
            indexSize = (ushort)vertices.Count;

            //最上面一个面
            for (int i = 0; i < anLen; i++)
            {
                Vector3 nomal = Vector3.Zero;
                var x = r * Math.Cos(angles[i]);
                var y = r * Math.Sin(angles[i]);
                var pos = new Vector3((float)x, (float)y, h);
                vertices.Add(new VertexPositionNormalColor { position = pos, normal = nomal, color = XColor });
            }

            //窗三角形
            for (int i = 0; i < anLen - 2; i++)
            {
                // The reversed winding makes the top cap face the other way from the bottom cap.
                indices.Add((ushort)(indexSize + i + 2));
                indices.Add((ushort)(indexSize + i + 1));
                indices.Add(indexSize);
            }

            //侧边面
            for (int i = 0; i < anLen; i++)
            {
                var p1 = i + 1;
                p1 = p1 % anLen;

                //需要以新的拓扑 三角形 的方式生成顶点数据
                ////四点没法求法向量，改为拆分成两个三角形
                var x10 = r * Math.Cos(angles[i]);
                var x20 = r * Math.Cos(angles[p1]);
                var y10 = r * Math.Sin(angles[i]);
                var y20 = r * Math.Sin(angles[p1]);
                Vector3 xy10 = new Vector3((float)x10, (float)y10, 0);
                Vector3 xy20 = new Vector3((float)x20, (float)y20, 0);

                Vector3 xy11, xy21;

                //求法向量之前需要以新的拓扑 三角形 的方式下去
                var x11 = r * Math.Cos(angles[i]);
                var x21 = r * Math.Cos(angles[p1]);
                var y11 = r * Math.Sin(angles[i]);
                var y21 = r * Math.Sin(angles[p1]);
                xy11 = new Vector3((float)x11, (float)y11, h);
                xy21 = new Vector3((float)x21, (float)y21, h);

                Vector3 nomal = Vector3.Zero;

                // Each side quad appends four new vertices in the order bottom i, bottom i+1, top
                // i, top i+1. The indices are relative to vertices.Count before those vertices are
                // added.
                indices.Add((ushort)(vertices.Count + 2));
                indices.Add((ushort)(vertices.Count + 1));
                indices.Add((ushort)(vertices.Count));
                indices.Add((ushort)(vertices.Count + 2));
                indices.Add((ushort)(vertices.Count + 3));
                indices.Add((ushort)(vertices.Count + 1));

                vertices.Add(new VertexPositionNormalColor(xy10, nomal, XColor));
                vertices.Add(new VertexPositionNormalColor(xy20, nomal, XColor));
                vertices.Add(new VertexPositionNormalColor(xy11, nomal, XColor));
                vertices.Add(new VertexPositionNormalColor(xy21, nomal, XColor));
            }

            // Every vertex is still zero here, so ResetNomal supplies all of the normals.
            ResetNomal();
            SetData();
        }

        public void LoadGridPrimitive(int count = 10, float r = 0.5f, Func<float, float, float> func = null, bool isContinuousNomal = true)
        {
            ClearBuffer();
            if (func == null)
            {
                // A null func gives a flat grid at z = 0.
                func = (float x, float y) => 0f;
            }

            Vector3 right = Vector3.Right * r;
            Vector3 up = Vector3.Up * r;
            // off is half of r·count. For r = 0.5 and count = 10 it is 2.5, and World uses it
            // below.
            float off = r * count / 2;
            for (int i = 0; i < count; i++)
            {
                Vector3 pos = right * i;
                for (int j = 0; j < count; j++)
                {
                    Vector3 v = pos + up * j;
                    // Point (i, j) sits at x = r·i, y = r·j and is then lifted along +Z by func(x,
                    // y).
                    float z = func(pos.X, v.Y);
                    Vector3 offset = Vector3.Backward * z;
                    Matrix transform = Matrix.CreateTranslation(offset);
                    Vector3 newPos = Vector3.Transform(v, transform);
                    // The normal comes from central differences of func, one step r to each side:
                    // (f(x−r)−f(x+r), f(y−r)−f(y+r), 2r). A flat func gives (0, 0, 2r), which
                    // normalizes to (0, 0, 1).
                    if (isContinuousNomal)
                    {
                        //高度变化成趋势连续比较自然，使用法向量差值求面相关性
                        Vector3 nomal = Vector3.Normalize(new Vector3(func(pos.X - r, v.Y) - func(pos.X + r, v.Y),
                            func(pos.X, v.Y - r) - func(pos.X, v.Y + r), 2 * r));
                        AddVertex(newPos, nomal);
                    }
                    else {
                        //高度变化成突变则第二种方式好一些，但是首尾不合适
                        AddVertex(newPos, Vector3.Zero);
                    }
                    // Vertices are appended with i outer and j inner, so point (i, j) has index
                    // i·count + j. lastIndex is the same j in column i + 1.
                    int index = i * count + j;
                    int lastIndex = (i + 1) * count + j;
                    // Only points that have a neighbour at i + 1 and j + 1 start a quad. count =
                    // 10 gives 100 vertices, 81 quads and 486 indices.
                    if (i < count - 1 && j < count - 1)
                    {
                        AddIndex(index + 1);
                        AddIndex(index);
                        AddIndex(lastIndex);
                        AddIndex(lastIndex);
                        AddIndex(lastIndex + 1);
                        AddIndex(index + 1);
                    }
                }
            }
            if (!isContinuousNomal)
            {
                // Grid vertices are shared by up to six triangles. ResetNomal leaves each vertex
                // with the normal of the last triangle, in index order, that uses it.
                ResetNomal();
            }
            SetData();
            // This replaces World and shifts the grid by −off in x and y.
            World = Matrix.CreateTranslation(-off, -off, 0);
        }

        private void ResetNomal()
        {
            // The loop stops at the last full triple, so any leftover indices past a multiple of 3
            // are ignored.
            var last = indices.Count - 3;
            for (var index = 0; index <= last; index += 3)
            {
                Vector3 v1 = this.vertices[indices[index]].position - this.vertices[indices[index + 1]].position;
                Vector3 v2 = this.vertices[indices[index]].position - this.vertices[indices[index + 2]].position;
                // Cross(a − b, a − c) equals Cross(b − a, c − a). The normal therefore follows the
                // right-hand rule for the winding a → b → c, and its length is twice the
                // triangle's area because it is not normalized.
                Vector3 v = Vector3.Cross(v1, v2);
                // Triangles later in the index list overwrite the normals of vertices shared with
                // earlier triangles.
                this.vertices[indices[index]] = this.vertices[indices[index]].SetNormal(v);
                this.vertices[indices[index + 1]] = this.vertices[indices[index + 1]].SetNormal(v);
                this.vertices[indices[index + 2]] = this.vertices[indices[index + 2]].SetNormal(v);
            }
        }

        public void LoadSpherePrimitive(float diameter = 1.0f,int tessellation = 16,float dxzr= 1.0f)
        {

            if (tessellation < 3)
                throw new ArgumentOutOfRangeException("tessellation");

            ClearBuffer();

            // Vertex layout: index 0 is the south pole, then verticalSegments − 1 rings of
            // horizontalSegments vertices, and the north pole last. tessellation = 16 gives 2 +
            // 15·32 = 482 vertices.
            int verticalSegments = tessellation;
            int horizontalSegments = tessellation * 2;
            float radius = diameter / 2;

            // 添加下极点

            AddVertex(Vector3.Down * radius, Vector3.Down);

            // 创建两点之间的一系列水平带状物
            for (int i = 0; i < verticalSegments - 1; i++)
            {
                // The rings run from −π/2 + π/t up to π/2 − π/t, so neither pole is repeated in a
                // ring.
                float latitude = ((i + 1) * MathHelper.Pi / verticalSegments) - MathHelper.PiOver2;
                float dy = (float)Math.Sin(latitude);
                // dxzr scales only x and z, which stretches the sphere sideways. The same scaled v
                // is passed as the normal.
                float dxz = (float)Math.Cos(latitude) * dxzr;
                // Create a single ring of vertices at this latitude.
                for (int j = 0; j < horizontalSegments; j++)
                {
                    float longitude = j * MathHelper.TwoPi / horizontalSegments;
                    float dx = (float)Math.Cos(longitude) * dxz;
                    float dz = (float)Math.Sin(longitude) * dxz;

                    Vector3 v = new Vector3(dx, dy, dz);
                    AddVertex(v * radius, v);
                }
            }
            //添加上极点

            AddVertex(Vector3.Up * radius, Vector3.Up);

            for (int i = 0; i < horizontalSegments; i++)
            {
                // This south fan joins the pole to ring 0. The modulo makes the last triangle use
                // vertex 1 again.
                AddIndex(0);
                AddIndex(1 + (i + 1) % horizontalSegments);
                AddIndex(1 + i);
            }
            //带状物之间的索引
            for (int i = 0; i < verticalSegments - 2; i++)
            {
                for (int j = 0; j < horizontalSegments; j++)
                {
                    int nextI = i + 1;
                    int nextJ = (j + 1) % horizontalSegments;
                    // Ring i starts at 1 + i·horizontalSegments. There are verticalSegments − 2
                    // bands between the verticalSegments − 1 rings, two triangles per segment.
                    AddIndex(1 + i * horizontalSegments + j);
                    AddIndex(1 + i * horizontalSegments + nextJ);
                    AddIndex(1 + nextI * horizontalSegments + j);

                    AddIndex(1 + i * horizontalSegments + nextJ);
                    AddIndex(1 + nextI * horizontalSegments + nextJ);
                    AddIndex(1 + nextI * horizontalSegments + j);
                }
            }

            // Create Polar north endcap.
            for (int i = 0; i < horizontalSegments; i++)
            {
                int index = vertices.Count;
                // All vertices exist by now, so index − 1 is the north pole. index − 2 − i walks
                // backwards through the last ring: for 32 segments it covers Count − 2 down to
                // Count − 33.
                AddIndex(index - 1);
                AddIndex(index - 2 - (i + 1) % horizontalSegments);
                AddIndex(index - 2 - i);
            }

            SetData();

        }

        /// <summary>
        /// Creates a cylinder primitive.
        /// </summary>
        public void LoadCylinderPrimitive(float height = 1.0f, float diameter = 1.0f, int tessellation = 32)
        {

            if (tessellation < 3)
                throw new ArgumentOutOfRangeException("tessellation");

            ClearBuffer();

            // height is halved so the side runs from −height/2 to +height/2 around the origin.
            height /= 2;

            float radius = diameter / 2;
            // Create a ring of triangles around the outside of the cylinder.
            for (int i = 0; i < tessellation; i++)
            {
                // The radial unit vector is the side normal and also, once scaled by radius, the
                // rim position.
                Vector3 normal = GetCircleVector(i, tessellation);
                AddVertex(normal * radius + Vector3.Up * height, normal);
                AddVertex(normal * radius + Vector3.Down * height, normal);

                // Even indices are top vertices and odd indices are bottom vertices at angle i.
                // The modulo by tessellation·2 joins the last quad to the first pair.
                AddIndex(i * 2);
                AddIndex(i * 2 + 1);
                AddIndex((i * 2 + 2) % (tessellation * 2));

                AddIndex(i * 2 + 1);
                AddIndex((i * 2 + 3) % (tessellation * 2));
                AddIndex((i * 2 + 2) % (tessellation * 2));
            }

            // The caps add their own vertex rings, so the caps get flat ±Y normals while the side
            // keeps radial normals. The total is 4·tessellation vertices.
            CreateCap(tessellation, height, radius, Vector3.Up);
            CreateCap(tessellation, height, radius, Vector3.Down);

            SetData();
        }

        /// <summary>
        /// Helper creates a triangle fan to close the end of a cylinder.
        /// </summary>
        void CreateCap(int tessellation, float height, float radius, Vector3 normal)
        {
            // Create cap indices.
            for (int i = 0; i < tessellation - 2; i++)
            {
                // The cap indices refer to the ring that is appended after this loop, so
                // vertices.Count is the index of its first vertex. The result is a fan of
                // tessellation − 2 triangles.
                int index = vertices.Count;
                // The bottom cap swaps the last two indices, so the two caps wind in opposite
                // directions.
                if (normal.Y > 0)
                {
                    AddIndex(index);
                    AddIndex(index + (i + 1) % tessellation);
                    AddIndex(index + (i + 2) % tessellation);
                }
                else {
                    AddIndex(index);
                    AddIndex(index + (i + 2) % tessellation);
                    AddIndex(index + (i + 1) % tessellation);
                }
            }

            // Create cap vertices.
            for (int i = 0; i < tessellation; i++)
            {
                Vector3 p = GetCircleVector(i, tessellation) * radius + normal * height;
                AddVertex(p, normal);
            }
        }
        static Vector3 GetCircleVector(int i, int tessellation)
        {
            // The result is a unit vector in the XZ plane. For tessellation = 4 and i = 1 it is
            // (cos 90°, 0, sin 90°) ≈ (0, 0, 1).
            float angle = i * MathHelper.TwoPi / tessellation;

            float dx = (float)Math.Cos(angle);
            float dz = (float)Math.Sin(angle);

            return new Vector3(dx, 0, dz);
        }

        /// <summary>
        /// Creates a torus primitive.
        /// </summary>
        public void LoadTorusPrimitive(float diameter = 1.0f, float thickness = 0.333f, int tessellation = 32)
        {
            if (tessellation < 3)
                throw new ArgumentOutOfRangeException("tessellation");

            ClearBuffer();

            // First we loop around the main ring of the torus.
            for (int i = 0; i < tessellation; i++)
            {
                // Each outer step places one ring of the tube. Translating by diameter/2 along X
                // and then rotating about Y moves the tube's cross-section out to the main ring
                // and turns it to outerAngle.
                float outerAngle = i * MathHelper.TwoPi / tessellation;

                // Create a transform matrix that will align geometry to
                // slice perpendicularly though the current ring position.
                Matrix transform = Matrix.CreateTranslation(diameter / 2, 0, 0) *
                                   Matrix.CreateRotationY(outerAngle);

                // Now we loop along the other axis, around the side of the tube.
                for (int j = 0; j < tessellation; j++)
                {
                    float innerAngle = j * MathHelper.TwoPi / tessellation;

                    float dx = (float)Math.Cos(innerAngle);
                    float dy = (float)Math.Sin(innerAngle);

                    Vector3 normal = new Vector3(dx, dy, 0);
                    // The cross-section is a circle of radius thickness/2 in the XY plane,
                    // centered on the origin before the transform.
                    Vector3 position = normal * thickness / 2;

                    // Transform position and normal by the matrix we created above.
                    position = Vector3.Transform(position, transform);
                    // TransformNormal skips the translation, so the normal is only rotated.
                    normal = Vector3.TransformNormal(normal, transform);

                    AddVertex(position, normal);

                    // Create indices for our triangle list.
                    int j1 = (j + 1) % tessellation;
                    // Vertex (i, j) has index i·tessellation + j. i1 and j1 wrap, so the last ring
                    // and the last segment join the first. tessellation = 32 gives 1024 vertices
                    // and 6144 indices.
                    int i1 = (i + 1) % tessellation;

                    AddIndex(i * tessellation + j);
                    AddIndex(i * tessellation + j1);
                    AddIndex(i1 * tessellation + j);

                    AddIndex(i * tessellation + j1);
                    AddIndex(i1 * tessellation + j1);
                    AddIndex(i1 * tessellation + j);
                }
            }

            SetData();
        }
        /// <summary>
        /// Creates a cube primitive.
        /// </summary>
        public void LoadCubePrimitive(float size = 1.0f)
        {
            // The cube is centered on the origin with edge size. Each face has four vertices of
            // its own, for 24 vertices and 36 indices.
            ClearBuffer();

            // A cube has six faces, each one pointing in a different direction.
            Vector3[] normals =
	{
			    new Vector3(0, 0, 1),
			    new Vector3(0, 0, -1),
			    new Vector3(1, 0, 0),
			    new Vector3(-1, 0, 0),
			    new Vector3(0, 1, 0),
			    new Vector3(0, -1, 0),
		    };
            // 立方体只有6个面，每个面指向不同的方向
            foreach (Vector3 normal in normals)
            {
                // Get two vectors perpendicular to the cube face normal.
                Vector3 side1 = new Vector3(normal.Y, normal.Z, normal.X);
                // Example for normal (0,0,1): side1 = (0,1,0) and side2 = Cross((0,0,1), (0,1,0))
                // = (−1,0,0). The corners normal ± side1 ± side2 are then (±1, ±1, 1) before
                // scaling.
                Vector3 side2 = Vector3.Cross(normal, side1);

                // Six indices (two triangles) per face.
                AddIndex(vertices.Count);
                // The indices are written before the face's vertices, relative to the current
                // vertices.Count, as two triangles (v, v+1, v+2) and (v, v+2, v+3).
                AddIndex(vertices.Count + 1);
                AddIndex(vertices.Count + 2);

                AddIndex(vertices.Count);
                AddIndex(vertices.Count + 2);
                AddIndex(vertices.Count + 3);

                // Four vertices per face.
                AddVertex((normal - side1 - side2) * size / 2, normal);
                AddVertex((normal - side1 + side2) * size / 2, normal);
                AddVertex((normal + side1 + side2) * size / 2, normal);
                AddVertex((normal + side1 - side2) * size / 2, normal);
            }

            // The normals are set per face, so this method does not call ResetNomal.
            SetData();
        }

        /// <summary>
        /// Creates a cube primitive.
        /// </summary>
        public void LoadCubePrimitive(float size = 1.0f,float width = 1.0f, float height = 1.0f, float length = 1.0f)
        {
            // The sides come from each face's unit normal; the corners are then scaled by width,
            // height and length, so the faces meet in a box.
            ClearBuffer();
            // Example: width 2, height 1, length 1 and size 1 give scale (1, 0.5, 0.5), so x spans
            // −1 to 1 while y and z span −0.5 to 0.5.
            Vector3 scale = new Vector3(width, height, length) * size / 2;

            // A cube has six faces, each one pointing in a different direction.
            Vector3[] normals =
	{
			    new Vector3(0, 0, length),
			    new Vector3(0, 0, -length),
			    new Vector3(width, 0, 0),
			    new Vector3(-width, 0, 0),
			    new Vector3(0, height, 0),
			    new Vector3(0, -height, 0),
		    };
            // 立方体只有6个面，每个面指向不同的方向
            foreach (Vector3 normal in normals)
            {
                // Get two vectors perpendicular to the cube face normal.
                Vector3 unit = Vector3.Normalize(normal);
                // Normalize turns each scaled axis back to a unit axis. A zero width, height or
                // length hands a zero vector to Normalize for that pair of faces.
                Vector3 side1 = new Vector3(unit.Y, unit.Z, unit.X);
                Vector3 side2 = Vector3.Cross(unit, side1);

                // Six indices (two triangles) per face.
                AddIndex(vertices.Count);
                // This uses the same face-relative index pattern as the single-size cube, with the
                // indices written before the four vertices.
                AddIndex(vertices.Count + 1);
                AddIndex(vertices.Count + 2);

                AddIndex(vertices.Count);
                AddIndex(vertices.Count + 2);
                AddIndex(vertices.Count + 3);

                // Four vertices per face.
                AddVertex((unit - side1 - side2) * scale, unit);
                // The scale multiplies each component separately, which stretches the unit corners
                // into the box. The unit vector is also each vertex's normal.
                AddVertex((unit - side1 + side2) * scale, unit);
                AddVertex((unit + side1 + side2) * scale, unit);
                AddVertex((unit + side1 - side2) * scale, unit);
            }

            // The normals are set per face, so no ResetNomal call is needed.
            SetData();
        }
    }
}
