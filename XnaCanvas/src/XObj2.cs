/*
 * Builds flat shapes (line, triangle, rectangle, regular polygon, circle, ellipse) from 2D points
 * and draws them through an effect using the scene's view, projection and diffuse colour. Every
 * Load method runs in the same order: ClearBuffer, pick the draw path by assigning present, fill
 * the vertex list and possibly the index list, set PrimitivType, and call SetData last so it sees
 * the finished lists and type. Present then calls whichever path was chosen last, by the
 * constructor or the most recent Load. Most shapes come in pairs: the plain variant repeats shared
 * corners so that each primitive has its own vertices, and the ByIndex variant stores each corner
 * once and joins corners through indices. Border variants draw LineList segments, and filled ones
 * draw TriangleList triangles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Gs;

#pragma warning disable 108
#pragma warning disable 114

namespace XnaCanvas
{
    /// <summary>
    /// モデルオブジェク
    /// 
    /// 主な用途は3D図形描
    /// </summary>
    public class XObj2 : XObject
    {

        /// <summary>
        /// Holds the draw path that Present runs, either PresentVertices (plain vertex buffer) or
        /// PresentIndexed (vertex buffer plus index buffer). The constructor sets it and every Load
        /// method overwrites it, so the last call decides how the object is drawn.
        /// </summary>
        private Action present;

        /// <summary>
        /// The constructor always assigns present, so this call has a target even if no Load method
        /// has run.
        /// </summary>
        public override void Present()
        {
            present();
        }

        /// <summary>
        /// 
        /// 表示
        /// 
        /// 内容
        /// drawprimitive
        /// </summary>
        void PresentVertices()
        {

            // カメラアクション

            effect.World = World;
            // View and projection are read from the scene on every draw, not cached, so camera
            // changes show up on the next frame without rebuilding the shape.
            effect.View = xsence.viewer;
            effect.Projection = xsence.projection;
            effect.DiffuseColor = xsence.diffuseColor.ToVector3();
            // Maps the colour's 0–255 alpha byte onto the effect's 0–1 range; for example A = 128
            // gives 128 / 255 ≈ 0.502, and A = 255 gives exactly 1.
            effect.Alpha = xsence.diffuseColor.A / 255f;

            // The vertex buffer is bound before the pass loop, so every pass draws the same
            // geometry.
            XSence.Device.SetVertexBuffer(vbuffer);

            // Each pass must be applied before its draw call so that the pass's shader state is
            // active on the device when the primitives are submitted.
            foreach (var pass in effect.CurrentTechnique.Passes)
            {
                pass.Apply();

                // Draws primitiveCount primitives from vertex 0 without indices, so for LineList
                // each pair of consecutive vertices is one segment and for TriangleList each run
                // of three is one triangle.
                XSence.Device.DrawPrimitives(PrimitivType, 0, primitiveCount);
            }
        }

        /// <summary>
        /// 
        /// 表示
        /// 
        /// 内容
        /// drawindexprimitive
        /// </summary>
        void PresentIndexed()
        {

            // カメラアクション

            effect.World = World;
            effect.View = xsence.viewer;
            effect.Projection = xsence.projection;
            effect.DiffuseColor = xsence.diffuseColor.ToVector3();
            effect.Alpha = xsence.diffuseColor.A / 255f;

            XSence.Device.SetVertexBuffer(vbuffer);
            // The index buffer has to be set on the device before DrawIndexedPrimitives, which
            // reads indices from whatever buffer is bound at that moment.
            XSence.Device.Indices = ibuffer;

            foreach (var pass in effect.CurrentTechnique.Passes)
            {
                pass.Apply();

                // Base vertex and first index are both 0, and vertices.Count is passed as the
                // range the indices may refer to, so every stored index must be below
                // vertices.Count.
                XSence.Device.DrawIndexedPrimitives(PrimitivType, 0, 0, vertices.Count, 0, primitiveCount);
            }
        }

        /// <summary>
        /// 
        /// 初期
        /// </summary>
        /// <param name="pt">プリミティブ型</param>
        public XObj2(PrimitiveType pt = PrimitiveType.LineList, bool IsIndexPersent = false)
        {

            // Both lists are created here, before any Load method adds to them, so AddVertex and
            // AddIndex always have a list to fill.
            vertices = new List<VertexPositionNormalColor>();

            indices = new List<ushort>();

            // This type and the draw path chosen below only hold until a Load method runs, because
            // each Load assigns its own PrimitivType and present.
            PrimitivType = pt;
            // 表示メードを変更
            if (IsIndexPersent)
            {
                // This choice only lasts until a Load method that assigns present is called.
                present = PresentIndexed;
            }
            else
            {
                present = PresentVertices;
            }

        }

        /// <summary>
        /// 円線形を作成
        /// 中
        /// </summary>
        public void LoadCircleBorder(float radius = 1, int count = 32)
        {
            // Draws count separate segments, each with its own two endpoints, so the list ends
            // with 2 * count vertices (64 for the default count).
            ClearBuffer();
            present = PresentVertices;

            for (int i = 0; i < count; i++)
            {
                // Angles step by 2π / count from 0, so the first point lies on +X; with count = 32
                // the step is about 0.196 rad, and at i = count - 1 the angle a2 reaches 2π, which
                // closes the ring back onto the first point.
                float a1 = i * (float)Math.PI * 2 / count;
                float a2 = (i + 1) * (float)Math.PI * 2 / count;
                Vector2 v1 = new Vector2((float)Math.Cos(a1), (float)Math.Sin(a1));
                Vector2 v2 = new Vector2((float)Math.Cos(a2), (float)Math.Sin(a2));
                Vector2 p1 = v1 * radius;
                Vector2 p2 = v2 * radius;

                AddVertex(p1, new Vector3(v1.X, v1.Y, 0));
                AddVertex(p2, new Vector3(p2.X, p2.Y, 0));
            }

            // PrimitivType is set only after all vertices are added and just before SetData, the
            // same order that every other Load method follows.
            PrimitivType = PrimitiveType.LineList;
            SetData();
        }

        /// <summary>
        /// 円線形を作成
        /// 略
        /// </summary>
        public void LoadCircleBorderByIndex(float radius = 1, int count = 32)
        {
            ClearBuffer();
            present = PresentIndexed;

            // Stores each rim point once (count vertices) and 2 * count indices; (i + 1) % count
            // wraps the last edge back to vertex 0, so count = 4 gives edges 0-1, 1-2, 2-3, 3-0.
            for (int i = 0; i < count; i++)
            {
                float a1 = i * (float)Math.PI * 2 / count;
                Vector2 v1 = new Vector2((float)Math.Cos(a1), (float)Math.Sin(a1));
                Vector2 p1 = v1 * radius;

                AddVertex(p1, new Vector3(v1.X, v1.Y, 0));

                AddIndex(i);
                AddIndex((i + 1) % count);
            }

            PrimitivType = PrimitiveType.LineList;
            SetData();
        }

        /// <summary>
        /// 
        /// 
        /// 円を作成
        /// 
        /// Index使わない方法
        /// </summary>
        public void LoadCircle(float radius = 1, int count = 32)
        {
            ClearBuffer();
            present = PresentVertices;

            // Each slice is one triangle made of p1, the origin and p2, so the centre is written
            // count times and the list holds 3 * count vertices (96 for the default count).
            for (int i = 0; i < count; i++)
            {
                float a1 = i * (float)Math.PI * 2 / count;
                float a2 = (i + 1) * (float)Math.PI * 2 / count;
                Vector2 v1 = new Vector2((float)Math.Cos(a1), (float)Math.Sin(a1));
                Vector2 v2 = new Vector2((float)Math.Cos(a2), (float)Math.Sin(a2));
                Vector2 p1 = v1 * radius;
                Vector2 p2 = v2 * radius;

                // The order p1, origin, p2 winds clockwise in the XY plane seen from +Z, the same
                // winding as the other generated triangle lists; changing the order would flip
                // which face the device culls.
                AddVertex(p1, new Vector3(v1.X, v1.Y, 0));
                this.AddVertex(Vector3.Zero);
                AddVertex(p2, new Vector3(p2.X, p2.Y, 0));
            }

            PrimitivType = PrimitiveType.TriangleList;
            SetData();
        }

        /// <summary>
        /// 
        /// 円を作成
        /// 
        /// Index使う方法
        /// 
        /// </summary>
        public void LoadCircleByIndex(float radius = 1, int count = 32)
        {
            ClearBuffer();
            present = PresentIndexed;

            // Builds a fan around vertex 0 from triplets (i + 2, i + 1, 0); with count = 4 the
            // triplets are (2,1,0), (3,2,0), (0,3,0) and (1,0,0), and the last two repeat vertex 0
            // and so enclose no area.
            for (int i = 0; i < count; i++)
            {
                float a1 = i * (float)Math.PI * 2 / count;
                Vector2 v1 = new Vector2((float)Math.Cos(a1), (float)Math.Sin(a1));
                Vector2 p1 = v1 * radius;

                AddVertex(p1, new Vector3(v1.X, v1.Y, 0));

                // The modulo keeps indices within 0..count-1 even when i + 2 runs past the last
                // rim vertex.
                AddIndex((i + 2) % count);
                AddIndex((i + 1) % count);
                AddIndex(0);
            }

            PrimitivType = PrimitiveType.TriangleList;
            SetData();
        }

        /// <summary>
        /// 
        /// 楕円線形を作成
        /// 中
        /// </summary>
        public void LoadEllipseBorder(float smallRadius = 0.8f, float bigRadius = 1.5f, int count = 32)
        {
            ClearBuffer();
            present = PresentVertices;

            for (int i = 0; i < count; i++)
            {
                float a1 = i * (float)Math.PI * 2 / count;
                float a2 = (i + 1) * (float)Math.PI * 2 / count;
                // bigRadius scales X and smallRadius scales Y, so the defaults give a shape 3 wide
                // (±1.5) and 1.6 tall (±0.8), whichever of the two values is larger.
                Vector2 v1 = new Vector2((float)Math.Cos(a1) * bigRadius, (float)Math.Sin(a1) * smallRadius);
                Vector2 v2 = new Vector2((float)Math.Cos(a2) * bigRadius, (float)Math.Sin(a2) * smallRadius);

                AddVertex(v1, new Vector3(v1.X, v1.Y, 0));
                AddVertex(v2, new Vector3(v2.X, v2.Y, 0));
            }

            PrimitivType = PrimitiveType.LineList;
            SetData();
        }

        /// <summary>
        /// 楕円線形を作成
        /// 略
        /// </summary>
        public void LoadEllipseBorderByIndex(float smallRadius = 0.8f, float bigRadius = 1.5f, int count = 32)
        {
            ClearBuffer();
            present = PresentIndexed;

            for (int i = 0; i < count; i++)
            {
                float a1 = i * (float)Math.PI * 2 / count;
                Vector2 v1 = new Vector2((float)Math.Cos(a1) * bigRadius, (float)Math.Sin(a1) * smallRadius);

                AddVertex(v1, new Vector3(v1.X, v1.Y, 0));

                // Same wrap-around edge scheme as the circle border: count vertices and 2 * count
                // indices, with the last edge returning to vertex 0.
                AddIndex(i);
                AddIndex((i + 1) % count);
            }

            PrimitivType = PrimitiveType.LineList;
            SetData();
        }

        /// <summary>
        /// 
        /// 楕円を作成
        /// 中
        /// </summary>
        public void LoadEllipse(float smallRadius = 0.8f, float bigRadius = 1.5f, int count = 32)
        {
            ClearBuffer();
            present = PresentVertices;
            for (int i = 0; i < count; i++)
            {
                float a1 = i * (float)Math.PI * 2 / count;
                float a2 = (i + 1) * (float)Math.PI * 2 / count;
                Vector2 v1 = new Vector2((float)Math.Cos(a1) * bigRadius, (float)Math.Sin(a1) * smallRadius);
                Vector2 v2 = new Vector2((float)Math.Cos(a2) * bigRadius, (float)Math.Sin(a2) * smallRadius);

                AddVertex(v1, new Vector3(v1.X, v1.Y, 0));
                this.AddVertex(Vector3.Zero);
                AddVertex(v2, new Vector3(v2.X, v2.Y, 0));
            }

            PrimitivType = PrimitiveType.TriangleList;
            SetData();
        }

        /// <summary>
        /// 楕円を作成
        /// 略
        /// </summary>
        public void LoadEllipseByIndex(float smallRadius = 0.8f, float bigRadius = 1.5f, int count = 32)
        {
            ClearBuffer();
            present = PresentIndexed;
            // The rim points take indices 0..count-1, and the centre is appended after the loop so
            // it lands at index count.
            for (int i = 0; i < count; i++)
            {
                float a1 = i * (float)Math.PI * 2 / count;
                Vector2 v1 = new Vector2((float)Math.Cos(a1) * bigRadius, (float)Math.Sin(a1) * smallRadius);

                AddVertex(v1, new Vector3(v1.X, v1.Y, 0));
                AddIndex(i);
                // Refers to the centre vertex before it exists; this works only because the
                // indices are consumed by SetData after the centre has been added, and adding
                // another vertex before the centre would shift it off index count.
                AddIndex(count);
                AddIndex((i + 1) % count);
            }

            // Makes the vertex count count + 1, which keeps index count valid for
            // DrawIndexedPrimitives.
            this.AddVertex(Vector3.Zero);
            PrimitivType = PrimitiveType.TriangleList;
            SetData();
        }

        /// <summary>
        /// 四角線形を作成
        /// 中
        /// </summary>
        public void LoadRectangleBorder(float width = 1, float height = 1)
        {
            ClearBuffer();
            present = PresentVertices;

            // The rectangle is centred on the origin: v1 is top-right, v2 top-left, v3 bottom-left
            // and v4 bottom-right; width = 2 and height = 1 put v1 at (1, 0.5).
            Vector2 v1 = new Vector2(width / 2, height / 2);
            Vector2 v2 = new Vector2(-width / 2, height / 2);
            Vector2 v3 = new Vector2(-width / 2, -height / 2);
            Vector2 v4 = new Vector2(width / 2, -height / 2);

            // Each edge gets both endpoints written out, so the four corners become eight vertices
            // and four LineList segments.
            this.AddVertex(v1);
            this.AddVertex(v2);
            this.AddVertex(v2);
            this.AddVertex(v3);
            this.AddVertex(v3);
            this.AddVertex(v4);
            this.AddVertex(v4);
            this.AddVertex(v1);

            PrimitivType = PrimitiveType.LineList;
            SetData();
        }

        /// <summary>
        /// 四角線形を作成
        /// 略
        /// </summary>
        public void LoadRectangleBorderByIndex(float width = 1, float height = 1)
        {
            ClearBuffer();
            present = PresentIndexed;

            Vector2 v1 = new Vector2(width / 2, height / 2);
            Vector2 v2 = new Vector2(-width / 2, height / 2);
            Vector2 v3 = new Vector2(-width / 2, -height / 2);
            Vector2 v4 = new Vector2(width / 2, -height / 2);

            this.AddVertex(v1);
            this.AddVertex(v2);
            this.AddVertex(v3);
            this.AddVertex(v4);

            AddIndex(0);
            AddIndex(1);
            AddIndex(1);
            AddIndex(2);
            AddIndex(2);
            AddIndex(3);
            AddIndex(3);
            AddIndex(0);

            PrimitivType = PrimitiveType.LineList;
            SetData();
        }

        /// <summary>
        /// 四角を作成
        /// 中
        /// </summary>
        public void LoadRectangle(float width = 1, float height = 1)
        {
            ClearBuffer();
            present = PresentVertices;

            Vector2 v1 = new Vector2(width / 2, height / 2);
            Vector2 v2 = new Vector2(-width / 2, height / 2);
            Vector2 v3 = new Vector2(-width / 2, -height / 2);
            Vector2 v4 = new Vector2(width / 2, -height / 2);

            // Two triangles, v1-v4-v3 and v1-v3-v2, share the diagonal v1-v3; both wind clockwise
            // in the XY plane seen from +Z.
            this.AddVertex(v1);
            this.AddVertex(v4);
            this.AddVertex(v3);
            this.AddVertex(v1);
            this.AddVertex(v3);
            this.AddVertex(v2);

            PrimitivType = PrimitiveType.TriangleList;
            SetData();
        }

        /// <summary>
        /// 四角を作成
        /// 略
        /// </summary>
        public void LoadRectangleByIndex(float width = 1, float height = 1)
        {
            ClearBuffer();
            present = PresentIndexed;

            Vector2 v1 = new Vector2(width / 2, height / 2);
            Vector2 v2 = new Vector2(-width / 2, height / 2);
            Vector2 v3 = new Vector2(-width / 2, -height / 2);
            Vector2 v4 = new Vector2(width / 2, -height / 2);

            this.AddVertex(v1);
            this.AddVertex(v2);
            this.AddVertex(v3);
            this.AddVertex(v4);

            // Indices 0,3,2 and 0,2,1 select the same two triangles as LoadRectangle from only
            // four stored corners.
            AddIndex(0);
            AddIndex(3);
            AddIndex(2);
            AddIndex(0);
            AddIndex(2);
            AddIndex(1);
            
            PrimitivType = PrimitiveType.TriangleList;
            SetData();
        }
        
        /// <summary>
        /// 
        /// 多角線形を作成
        /// 中
        /// </summary>
        public void LoadPolygonBorder(float radius = 1, int sideCount = 5)
        {
            ClearBuffer();
            present = PresentVertices;

            for (int i = 0; i < sideCount; i++)
            {
                // The first corner sits at (radius, 0), and corners are spaced 2π / sideCount
                // apart, which is 72° for the default pentagon; these vertices carry no normal,
                // unlike the circle and ellipse vertices.
                float a1 = i * (float)Math.PI * 2 / sideCount;
                float a2 = (i + 1) * (float)Math.PI * 2 / sideCount;
                Vector2 v1 = new Vector2((float)Math.Cos(a1), (float)Math.Sin(a1));
                Vector2 v2 = new Vector2((float)Math.Cos(a2), (float)Math.Sin(a2));
                Vector2 p1 = v1 * radius;
                Vector2 p2 = v2 * radius;

                this.AddVertex(p1);
                this.AddVertex(p2);
            }

            PrimitivType = PrimitiveType.LineList;
            SetData();

        }

        /// <summary>
        /// 多角線形を作成
        /// 略
        /// </summary>
        public void LoadPolygonBorderByIndex(float radius = 1, int sideCount = 5)
        {
            ClearBuffer();
            present = PresentIndexed;

            for (int i = 0; i < sideCount; i++)
            {
                float a1 = i * (float)Math.PI * 2 / sideCount;
                Vector2 v1 = new Vector2((float)Math.Cos(a1), (float)Math.Sin(a1));
                Vector2 p1 = v1 * radius;

                this.AddVertex(p1);
                
                // The modulo joins the last corner back to corner 0, giving sideCount vertices and
                // 2 * sideCount indices.
                AddIndex(i);
                AddIndex((i + 1) % sideCount);
            }

            PrimitivType = PrimitiveType.LineList;
            SetData();

        }

        /// <summary>
        /// 
        /// 多角形を作成
        /// 中
        /// </summary>
        public void LoadPolygon(float radius = 1, int sideCount = 5)
        {
            ClearBuffer();
            present = PresentVertices;

            for (int i = 0; i < sideCount; i++)
            {
                float a1 = i * (float)Math.PI * 2 / sideCount;
                float a2 = (i + 1) * (float)Math.PI * 2 / sideCount;
                Vector2 v1 = new Vector2((float)Math.Cos(a1), (float)Math.Sin(a1));
                Vector2 v2 = new Vector2((float)Math.Cos(a2), (float)Math.Sin(a2));
                Vector2 p1 = v1 * radius;
                Vector2 p2 = v2 * radius;

                // Each side becomes a triangle from its two corners and the origin, so sideCount =
                // 5 yields 15 vertices and 5 triangles.
                this.AddVertex(p1);
                this.AddVertex(Vector3.Zero);
                this.AddVertex(p2);
            }

            PrimitivType = PrimitiveType.TriangleList;
            SetData();

        }

        /// <summary>
        /// 多角形を作成
        /// 略
        /// </summary>
        public void LoadPolygonByIndex(float radius = 1, int sideCount = 5)
        {
            ClearBuffer();
            present = PresentIndexed;

            for (int i = 0; i < sideCount; i++)
            {
                float a1 = i * (float)Math.PI * 2 / sideCount;
                Vector2 v1 = new Vector2((float)Math.Cos(a1), (float)Math.Sin(a1));
                Vector2 p1 = v1 * radius;

                this.AddVertex(p1);

                // Same fan as LoadCircleByIndex, built around corner 0; the wrapped indices make
                // the last two triplets contain vertex 0 twice.
                AddIndex((i + 2) % sideCount);
                AddIndex((i + 1) % sideCount);
                AddIndex(0);
            }

            PrimitivType = PrimitiveType.TriangleList;
            SetData();

        }

        /// <summary>
        /// 三角線形を作成
        /// 中
        /// </summary>
        public void LoadTrangleBorder(Vector2 a, Vector2 b, Vector2 c)
        {
            ClearBuffer();
            present = PresentVertices;

            // Each side writes both of its endpoints, giving six vertices and three segments a-b,
            // b-c and c-a.
            this.AddVertex(a);
            this.AddVertex(b);
            this.AddVertex(b);
            this.AddVertex(c);
            this.AddVertex(c);
            this.AddVertex(a);

            PrimitivType = PrimitiveType.LineList;
            SetData();

        }

        /// <summary>
        /// 三角線形を作成
        /// 略
        /// </summary>
        public void LoadTrangleBorderByIndex(Vector2 a, Vector2 b, Vector2 c)
        {
            ClearBuffer();
            present = PresentIndexed;

            this.AddVertex(a);
            this.AddVertex(b);
            this.AddVertex(c);

            // The three stored corners are joined pairwise through six indices, closing the
            // outline from c back to a.
            AddIndex(0);
            AddIndex(1);
            AddIndex(1);
            AddIndex(2);
            AddIndex(2);
            AddIndex(0);

            PrimitivType = PrimitiveType.LineList;
            SetData();

        }

        /// <summary>
        /// 三角形を作成
        /// 中
        /// </summary>
        public void LoadTrangle(Vector2 a, Vector2 b, Vector2 c)
        {
            ClearBuffer();
            present = PresentVertices;

            // The vertices are used in the order given, so the caller's order of a, b and c
            // decides which face of the triangle faces the camera.
            this.AddVertex(a);
            this.AddVertex(b);
            this.AddVertex(c);

            PrimitivType = PrimitiveType.TriangleList;
            SetData();

        }

        /// <summary>
        /// 直線を作成
        /// </summary>
        public void LoadLine(Vector2 a, Vector2 b)
        {
            ClearBuffer();
            present = PresentVertices;

            // Two vertices make one LineList segment from a to b.
            this.AddVertex(a);
            this.AddVertex(b);

            PrimitivType = PrimitiveType.LineList;
            SetData();

        }
    }
}
