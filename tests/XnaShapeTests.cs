using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XnaCanvas;
using Xunit;
using static Plugin;

public class XnaShapeTests
{
    static readonly Vector2 A = new Vector2(-3, -3), B = new Vector2(0, 3), C = new Vector2(3, -3);

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-4f, expected + " != " + actual);
    }

    [Fact]
    public void XObj2_builds_every_shape_and_draws_only_the_filled_ones_over_the_middle()
    {
        On(() =>
        {
            var scene = new XSence();
            // load, vertices, indices, primitives, filled
            var shapes = new (Action<XObj2>, int, int, int, bool)[]
            {
                (o => o.LoadCircleBorder(3, 32), 64, 0, 32, false),
                (o => o.LoadCircleBorderByIndex(3, 32), 32, 64, 32, false),
                (o => o.LoadCircle(3, 32), 96, 0, 32, true),
                (o => o.LoadCircleByIndex(3, 32), 32, 96, 32, true),
                (o => o.LoadEllipseBorder(2, 3, 32), 64, 0, 32, false),
                (o => o.LoadEllipseBorderByIndex(2, 3, 32), 32, 64, 32, false),
                (o => o.LoadEllipse(2, 3, 32), 96, 0, 32, true),
                (o => o.LoadEllipseByIndex(2, 3, 32), 33, 96, 32, true),
                (o => o.LoadRectangleBorder(6, 6), 8, 0, 4, false),
                (o => o.LoadRectangleBorderByIndex(6, 6), 4, 8, 4, false),
                (o => o.LoadRectangle(6, 6), 6, 0, 2, true),
                (o => o.LoadRectangleByIndex(6, 6), 4, 6, 2, true),
                (o => o.LoadPolygonBorder(3, 5), 10, 0, 5, false),
                (o => o.LoadPolygonBorderByIndex(3, 5), 5, 10, 5, false),
                (o => o.LoadPolygon(3, 5), 15, 0, 5, true),
                (o => o.LoadPolygonByIndex(3, 5), 5, 15, 5, true),
                (o => o.LoadTrangleBorder(A, B, C), 6, 0, 3, false),
                (o => o.LoadTrangleBorderByIndex(A, B, C), 3, 6, 3, false),
                (o => o.LoadTrangle(A, B, C), 3, 0, 1, true),
                (o => o.LoadLine(A, C), 2, 0, 1, false),
            };
            var drawn = new Color[shapes.Length][];
            for (int i = 0; i < shapes.Length; i++)
            {
                var (load, vertices, indices, primitives, filled) = shapes[i];
                // Each starts on the indexed draw path, which a plain Load method leaves.
                var o = (XObj2)scene.Add("shape" + i, new XObj2(PrimitiveType.LineList, true));
                load(o);
                Assert.Equal(vertices, Vertices(o).Count);
                Assert.Equal(indices, o.IndexCount);
                Assert.Equal(primitives, Primitives(o));
                drawn[i] = Drawn(o);
                // The middle pixel, 16 * 32 + 16, is coloured only by the filled shapes; the
                // outlines leave it white.
                Assert.True(filled == (drawn[i][16 * 32 + 16] != Color.White), "shape " + i);
            }
            // Each outline draws, in the colour that the filled circle shows at its middle.
            var colour = drawn[2][16 * 32 + 16];
            for (int i = 0; i < shapes.Length; i++)
                if (!shapes[i].Item5) Assert.True(drawn[i].Contains(colour), "outline " + i);
        });
    }

    [Fact]
    public void XObj3_builds_every_mesh_with_its_normals()
    {
        On(() =>
        {
            var scene = new XSence();
            // One XObj3 for every mesh: its buffers grow when a mesh needs more room.
            var o = (XObj3)scene.Add("mesh", new XObj3());
            List<VertexPositionNormalColor> vs = null;
            // Reloads the one object and keeps its new vertex list for the checks.
            Action<Action<XObj3>> load = l => { l(o); vs = Vertices(o); };

            load(m => m.LoadParallelPolyhedronPrimitive(5, 1, 2));
            // The two 5-sided caps take 2 × (5 - 2) × 3 = 18 indices, and the 5 side quads take 5
            // × 6 = 30, giving 48. The vertices are 10 for the caps plus 5 × 4 for the sides,
            // giving 30.
            Assert.Equal((30, 48), (vs.Count, o.IndexCount));
            Assert.All(vs.Take(10), v => Assert.True(v.normal.X == 0 && v.normal.Y == 0 && v.normal.Z != 0));
            Assert.All(vs.Skip(10), v => Assert.True(v.normal.Z == 0 && v.normal.Length() > 0));
            // Each side quad's normal is square to its bottom edge.
            for (int q = 10; q < 30; q += 4)
                Assert.Equal(0, Vector3.Dot(vs[q].normal, vs[q + 1].position - vs[q].position), 4);

            var angles = new[] { 0, 1.5f, 3, 4.5f };
            load(m => m.LoadParallelPolyhedronPrimitive(a => 1, h => 1 + h, angles, new float[] { 0, 1, 2 }));
            // There are 4 angles and 3 heights. The caps take 2 × 4 vertices and 2 × (4 - 2) × 3
            // indices; the sides take 4 × 2 bands × 4 vertices and 4 × 2 × 6 indices.
            Assert.Equal((40, 12 + 48), (vs.Count, o.IndexCount));
            // Vertex 4 starts the second cap, at height 2, so its radius is 1 + 2 = 3.
            Assert.Equal(3, new Vector2(vs[4].position.X, vs[4].position.Y).Length(), 4);
            Assert.Throws<Exception>(() => o.LoadParallelPolyhedronPrimitive(a => 1, h => 1, new[] { 0, 7f }, new float[] { 0, 1 }));

            load(m => m.LoadGridPrimitive(4, 1, (x, y) => x + y, false));
            // A 4 × 4 grid has 16 vertices and 3 × 3 cells × 6 = 54 indices.
            Assert.Equal((16, 54), (vs.Count, o.IndexCount));
            // The grid vertex for (x, y) is at x × 4 + y, and its height is x + y.
            Near(new Vector3(2, 3, 5), vs[2 * 4 + 3].position);
            // The surface z = x + y has normals along (1, 1, -1) in either sign, so the cross
            // product with that direction must be zero.
            Assert.All(vs, v => Near(Vector3.Zero, Vector3.Cross(v.normal, new Vector3(1, 1, -1))));
            // The world matrix moves the 4-wide grid back by half its size.
            Assert.Equal(Matrix.CreateTranslation(-2, -2, 0), o.World);
            load(m => m.LoadGridPrimitive(4, 1, (x, y) => x + y));
            Assert.All(vs, v => Near(Vector3.Zero, Vector3.Cross(v.normal, new Vector3(1, 1, -1))));

            load(m => m.LoadSpherePrimitive(2, 4));
            Assert.Equal((26, 144), (vs.Count, o.IndexCount));
            Assert.All(vs, v => Near(v.position, v.normal));
            Assert.Throws<ArgumentOutOfRangeException>(() => o.LoadSpherePrimitive(1, 2));
            Assert.NotEqual(Color.White, Middle(o));

            load(m => m.LoadCylinderPrimitive(2, 2, 8));
            // The 8 sides use 16 vertices and 48 indices; the two caps use 16 vertices and 2 × 6 ×
            // 3 = 36 indices.
            Assert.Equal((32, 84), (vs.Count, o.IndexCount));
            Assert.All(vs.Take(16), v => Near(new Vector3(v.position.X, 0, v.position.Z), v.normal));
            Assert.All(vs.Skip(16), v => Near(Math.Sign(v.position.Y) * Vector3.Up, v.normal));

            load(m => m.LoadTorusPrimitive(1, 0.333f, 8));
            // The torus has 8 × 8 vertices and 64 quads × 6 indices.
            Assert.Equal((64, 384), (vs.Count, o.IndexCount));
            Assert.All(vs, v => Assert.Equal(1, v.normal.Length(), 4));

            load(m => m.LoadCubePrimitive(2));
            // 6 faces × 4 vertices, and 6 × 2 triangles × 3 indices.
            Assert.Equal((24, 36), (vs.Count, o.IndexCount));
            // Each face sits one unit out along its normal, so size 2 gives a half-extent of 1.
            Assert.All(vs, v => Assert.Equal(1, Vector3.Dot(v.position, v.normal), 4));

            // A box: every corner at (±width, ±height, ±length) × size / 2, with unit normals.
            load(m => m.LoadCubePrimitive(2, 1, 3, 4));
            Assert.Equal((24, 36), (vs.Count, o.IndexCount));
            Assert.All(vs, v => Assert.Equal(new Vector3(1, 3, 4), Vector3.Max(v.position, -v.position)));
            Assert.All(vs, v => Assert.Equal(1, v.normal.Length(), 4));
        });
    }

    [Fact]
    public void XModel_merges_its_parts_and_drives_them()
    {
        On(() =>
        {
            var scene = new XSence();
            var model = new XModel();
            var tri = new XObj2();
            tri.LoadTrangle(A, B, C);
            var cube = new XObj3();
            cube.LoadCubePrimitive(1);
            var line = new XObj2();
            line.LoadLine(A, C);
            model.AddParts(tri, "tri", "body");
            model.AddParts(cube, "cube", "body");
            model.AddParts(line, "line", "arm");
            // Parts added before the model joins a scene draw in it: the model has no indices yet,
            // so what shows is the triangle part.
            scene.Add("model", model);
            Assert.NotEqual(Color.White, Middle(model));

            Assert.Same(cube, model[1].XObj);
            Assert.Equal(new XObject[] { tri, cube }, model["body"].Select(p => p.XObj));
            Assert.Same(line, model["arm", "line"].XObj);
            Assert.Empty(model["leg"]);
            // The three parts are numbered 0 to 2.
            Assert.Throws<InvalidOperationException>(() => model[3]);
            // "tri" belongs to "body", not "arm".
            Assert.Throws<InvalidOperationException>(() => model["arm", "tri"]);

            model.World = Matrix.CreateTranslation(1, 2, 3);
            // Setting the model's World sets every part's World to the same matrix.
            Assert.All(new XObject[] { tri, cube, line }, p => Assert.Equal(model.World, p.World));

            int merged = -1;
            model.ModelIndexSetting += m => { merged = m.VertextCount; m.AddIndex(0); m.AddIndex(1); m.AddIndex(2); };
            var acts = new List<string>();
            model.StateAction += (state, m) => { Assert.Same(model, m); acts.Add(state); };
            // Each Present with this state runs StateAction and counts the entry down: 2, then 1,
            // then 0, so the third call adds nothing.
            model.stateTable["walk"] = 2;
            model.currentState = "walk";
            // Present draws the model only once it has indices: the app's first SetData gets them.
            model.SetData();
            for (int i = 0; i < 3; i++) model.Present();

            Assert.Equal(new[] { "walk", "walk" }, acts);
            Assert.Equal(0, model.stateTable["walk"]);
            // The index handler ran once, after the 3 + 24 + 2 vertices were merged.
            Assert.Equal(29, merged);
            Assert.Equal((29, 3, 1), (model.VertextCount, model.IndexCount, Primitives(model)));
            // The merged triangle got its face normal; the part's own vertices did not.
            var a = new Vector3(A, 0); var b = new Vector3(B, 0); var c = new Vector3(C, 0);
            // With A = (-3, -3), B = (0, 3) and C = (3, -3), (a - b) × (a - c) = (-3, -6, 0) ×
            // (-6, 0, 0) = (0, 0, -36). This is unnormalised, and its length is twice the
            // triangle's area of 18.
            Assert.Equal(Vector3.Cross(a - b, a - c), Vertices(model)[1].normal);
            Assert.Equal(Vector3.Zero, Vertices(tri)[1].normal);

            // A strip: each index after the first two adds a triangle, and every other one runs
            // the other way round, so the zigzag over a square faces one way.
            var strip = new XModel(PrimitiveType.TriangleStrip);
            var square = new XObj2();
            square.LoadRectangleByIndex(6, 6);
            strip.AddParts(square);
            strip.ModelIndexSetting += m => { m.AddIndex(0); m.AddIndex(1); m.AddIndex(3); m.AddIndex(2); };
            strip.SetData();
            // Four strip indices make 4 - 2 = 2 triangles.
            Assert.Equal(2, Primitives(strip));
            // Both strip triangles give the same unnormalised normal, twice the half-square's
            // area: 2 × 18 = 36, pointing the opposite way to the clockwise triangle above.
            Assert.All(Vertices(strip), v => Assert.Equal(new Vector3(0, 0, 36), v.normal));
        });
    }
}
