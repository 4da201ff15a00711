// Stand-in for Silverlight 5's System.Windows.Media, .Media.Media3D and .Media.Effects: brushes,
// colours, transforms, projections and effects as plain values. Nothing is rendered.
using System;

namespace System.Windows.Media
{
    /// <summary>
    /// This struct has no == or != operator, unlike Silverlight's Color; Equals works, comparing
    /// all four bytes.
    /// </summary>
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public static Color FromArgb(byte a, byte r, byte g, byte b) { return new Color { A = a, R = r, G = g, B = b }; }
        public override string ToString() { return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", A, R, G, B); }
    }

    /// <summary>Silverlight's 15 named colours.</summary>
    public static class Colors
    {
        public static Color Black { get { return Color.FromArgb(0xFF, 0x00, 0x00, 0x00); } }
        public static Color Blue { get { return Color.FromArgb(0xFF, 0x00, 0x00, 0xFF); } }
        public static Color Brown { get { return Color.FromArgb(0xFF, 0xA5, 0x2A, 0x2A); } }
        public static Color Cyan { get { return Color.FromArgb(0xFF, 0x00, 0xFF, 0xFF); } }
        public static Color DarkGray { get { return Color.FromArgb(0xFF, 0xA9, 0xA9, 0xA9); } }
        public static Color Gray { get { return Color.FromArgb(0xFF, 0x80, 0x80, 0x80); } }
        public static Color Green { get { return Color.FromArgb(0xFF, 0x00, 0x80, 0x00); } }
        public static Color LightGray { get { return Color.FromArgb(0xFF, 0xD3, 0xD3, 0xD3); } }
        public static Color Magenta { get { return Color.FromArgb(0xFF, 0xFF, 0x00, 0xFF); } }
        public static Color Orange { get { return Color.FromArgb(0xFF, 0xFF, 0xA5, 0x00); } }
        public static Color Purple { get { return Color.FromArgb(0xFF, 0x80, 0x00, 0x80); } }
        public static Color Red { get { return Color.FromArgb(0xFF, 0xFF, 0x00, 0x00); } }
        public static Color Transparent { get { return Color.FromArgb(0x00, 0xFF, 0xFF, 0xFF); } }
        public static Color White { get { return Color.FromArgb(0xFF, 0xFF, 0xFF, 0xFF); } }
        public static Color Yellow { get { return Color.FromArgb(0xFF, 0xFF, 0xFF, 0x00); } }
    }

    public class Brush : DependencyObject { }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush() { }
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
        public override string ToString() { return Color.ToString(); }
    }

    /// <summary>
    /// This lacks the Identity, IsIdentity and Transform members of Silverlight's Matrix, and new
    /// Matrix() here has all six values at 0.
    /// </summary>
    public struct Matrix
    {
        public Matrix(double m11, double m12, double m21, double m22, double offsetX, double offsetY) : this()
        {
            M11 = m11; M12 = m12; M21 = m21; M22 = m22; OffsetX = offsetX; OffsetY = offsetY;
        }
        public double M11 { get; set; }
        public double M12 { get; set; }
        public double M21 { get; set; }
        public double M22 { get; set; }
        public double OffsetX { get; set; }
        public double OffsetY { get; set; }
    }

    public class Transform : DependencyObject { }

    public class TranslateTransform : Transform
    {
        /// <summary>
        /// These are plain properties, as are those of the other transforms and of PlaneProjection
        /// below; in Silverlight they are dependency properties, which is what lets a storyboard
        /// animate them.
        /// </summary>
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class RotateTransform : Transform
    {
        public double Angle { get; set; }
        public double CenterX { get; set; }
        public double CenterY { get; set; }
    }

    public class ScaleTransform : Transform
    {
        public double ScaleX { get; set; } = 1;
        public double ScaleY { get; set; } = 1;
        public double CenterX { get; set; }
        public double CenterY { get; set; }
    }

    public class SkewTransform : Transform
    {
        public double AngleX { get; set; }
        public double AngleY { get; set; }
        public double CenterX { get; set; }
        public double CenterY { get; set; }
    }

    public class CompositeTransform : Transform
    {
        public double TranslateX { get; set; }
        public double TranslateY { get; set; }
        public double SkewX { get; set; }
        public double SkewY { get; set; }
        public double ScaleX { get; set; } = 1;
        public double ScaleY { get; set; } = 1;
        public double Rotation { get; set; }
        public double CenterX { get; set; }
        public double CenterY { get; set; }
    }

    public class MatrixTransform : Transform
    {
        public Matrix Matrix { get; set; }
    }

    public class Projection : DependencyObject { }

    public class PlaneProjection : Projection
    {
        public double CenterOfRotationX { get; set; } = 0.5;
        public double CenterOfRotationY { get; set; } = 0.5;
        public double CenterOfRotationZ { get; set; }
        public double GlobalOffsetX { get; set; }
        public double GlobalOffsetY { get; set; }
        public double GlobalOffsetZ { get; set; }
        public double LocalOffsetX { get; set; }
        public double LocalOffsetY { get; set; }
        public double LocalOffsetZ { get; set; }
        public double RotationX { get; set; }
        public double RotationY { get; set; }
        public double RotationZ { get; set; }
    }

    public class Matrix3DProjection : Projection
    {
        public Media3D.Matrix3D ProjectionMatrix { get; set; }
    }
}

namespace System.Windows.Media.Media3D
{
    /// <summary>
    /// This lacks the Identity, HasInverse and * operator that Silverlight's Matrix3D provides.
    /// </summary>
    public struct Matrix3D : IEquatable<Matrix3D>
    {
        public Matrix3D(double m11, double m12, double m13, double m14,
                        double m21, double m22, double m23, double m24,
                        double m31, double m32, double m33, double m34,
                        double offsetX, double offsetY, double offsetZ, double m44) : this()
        {
            M11 = m11; M12 = m12; M13 = m13; M14 = m14;
            M21 = m21; M22 = m22; M23 = m23; M24 = m24;
            M31 = m31; M32 = m32; M33 = m33; M34 = m34;
            OffsetX = offsetX; OffsetY = offsetY; OffsetZ = offsetZ; M44 = m44;
        }
        public double M11 { get; set; }
        public double M12 { get; set; }
        public double M13 { get; set; }
        public double M14 { get; set; }
        public double M21 { get; set; }
        public double M22 { get; set; }
        public double M23 { get; set; }
        public double M24 { get; set; }
        public double M31 { get; set; }
        public double M32 { get; set; }
        public double M33 { get; set; }
        public double M34 { get; set; }
        public double OffsetX { get; set; }
        public double OffsetY { get; set; }
        public double OffsetZ { get; set; }
        public double M44 { get; set; }

        double[,] ToArray()
        {
            return new[,] { { M11, M12, M13, M14 }, { M21, M22, M23, M24 }, { M31, M32, M33, M34 }, { OffsetX, OffsetY, OffsetZ, M44 } };
        }

        /// <summary>Inverts in place by Gauss-Jordan elimination; throws when there is no inverse.</summary>
        public void Invert()
        {
            var a = ToArray();
            var r = new double[4, 4];
            for (int i = 0; i < 4; i++) r[i, i] = 1;
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int i = c + 1; i < 4; i++) if (Math.Abs(a[i, c]) > Math.Abs(a[p, c])) p = i;
                if (Math.Abs(a[p, c]) < 1e-12) throw new InvalidOperationException("Matrix3D is not invertible.");
                for (int j = 0; j < 4; j++)
                {
                    double t = a[c, j]; a[c, j] = a[p, j]; a[p, j] = t;
                    t = r[c, j]; r[c, j] = r[p, j]; r[p, j] = t;
                }
                double d = a[c, c];
                for (int j = 0; j < 4; j++) { a[c, j] /= d; r[c, j] /= d; }
                for (int i = 0; i < 4; i++)
                {
                    if (i == c) continue;
                    double f = a[i, c];
                    for (int j = 0; j < 4; j++) { a[i, j] -= f * a[c, j]; r[i, j] -= f * r[c, j]; }
                }
            }
            this = new Matrix3D(r[0, 0], r[0, 1], r[0, 2], r[0, 3], r[1, 0], r[1, 1], r[1, 2], r[1, 3],
                                r[2, 0], r[2, 1], r[2, 2], r[2, 3], r[3, 0], r[3, 1], r[3, 2], r[3, 3]);
        }

        public bool Equals(Matrix3D other)
        {
            var a = ToArray();
            var b = other.ToArray();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    if (a[i, j] != b[i, j]) return false;
            return true;
        }
        public override bool Equals(object obj) { return obj is Matrix3D && Equals((Matrix3D)obj); }
        public override int GetHashCode() { return HashCode.Combine(M11, M22, M33, M44, OffsetX, OffsetY, OffsetZ); }
        public static bool operator ==(Matrix3D a, Matrix3D b) { return a.Equals(b); }
        public static bool operator !=(Matrix3D a, Matrix3D b) { return !a.Equals(b); }
    }
}

namespace System.Windows.Media.Effects
{
    public class Effect : DependencyObject { }

    public class BlurEffect : Effect
    {
        public double Radius { get; set; } = 5;
    }

    public class DropShadowEffect : Effect
    {
        public Color Color { get; set; } = Colors.Black;
        public double Direction { get; set; } = 315;
        public double Opacity { get; set; } = 1;
        public double ShadowDepth { get; set; } = 5;
        public double BlurRadius { get; set; } = 5;
    }
}
