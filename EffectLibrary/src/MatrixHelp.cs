/*
 * Holds a 4x4 matrix of doubles and builds common 3D transforms in it: scale, rotation,
 * translation and shear. It also converts between that matrix and WPF's Matrix, Matrix3D and
 * Matrix3DProjection. The transform builders first reset the array, then overwrite entries and
 * return the same instance, so calls chain but never combine with earlier contents. The + and -
 * operators change their left operand in place, while * and / return new instances. Translation
 * sits in row 3, matching Matrix3D's offsets, so points are treated as row vectors multiplied on
 * the left.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows;

namespace EffectLibrary
{
    public class MatrixHelp:DependencyObject
    {
        public const int rlen = 4;
        public const int clen = 4;
        /// <summary>
        /// Indexed as [row, column]. SetToTranspose and ResetMatrix replace the whole array rather
        /// than editing it.
        /// </summary>
        double[,] fMatrix;
        public Matrix3DProjection pMatrix3DProjection { get; private set; }

        /// <summary>
        /// 单位矩阵，和1一样
        /// </summary>
        public MatrixHelp pUnit
        {
            // Reading this property overwrites the current values with the identity and returns
            // this same instance, not a copy; pZero and pOnes behave the same way.
            get { SetToUnit(); return this; }
        }
        /// <summary>
        /// 0矩阵
        /// </summary>
        public MatrixHelp pZero
        {
            get { SetToZero(); return this; }
        }

        public MatrixHelp pOnes
        {
            get { SetToOnes(); return this; }
        }

        public MatrixHelp()
        {
            fMatrix = new double[rlen, clen];
            pMatrix3DProjection = new Matrix3DProjection();
        }

        /// <summary>
        /// Out-of-range indices are caught only by the array itself, which throws
        /// IndexOutOfRangeException.
        /// </summary>
        protected double this[int i, int j]
        {
            get { return fMatrix[i, j]; }
            set { fMatrix[i, j] = value; }
        }


        /// <summary>
        /// Yields (value, row, column) tuples. Because this is an iterator, the range check runs
        /// when enumeration starts, not at the call. Values are read from the array as each item is
        /// produced. point is ignored for ErgodicType.all.
        /// </summary>
        protected IEnumerable<Tuple<double, byte, byte>> Ergodic(ErgodicType et, byte point = 0)
        {
            if (point < 0 || point > (rlen - 1))
            {
                throw new Exception("指定行列数超出范围，范围在0到" + (rlen - 1).ToString() + "之间");
            }

            switch (et)
            {
                // Row-major order: (0,0), (0,1) … (0,3), (1,0) … (3,3).
                case ErgodicType.all:
                    for (byte i = 0; i < rlen; i++)
                    {
                        for (byte j = 0; j < clen; j++)
                        {
                            yield return Tuple.Create<double,byte,byte>(fMatrix[i, j],i,j);
                        }
                    }
                    break;
                case ErgodicType.column:
                    for (byte i = 0; i < rlen; i++)
                    {
                        yield return Tuple.Create<double, byte,byte>(fMatrix[i, point],i,point);
                    }
                    break;
                case ErgodicType.row:
                    for (byte j = 0; j < clen; j++)
                    {
                        yield return Tuple.Create<double, byte, byte>(fMatrix[point, j],point,j);
                    }
                    break;
            }
        }

        protected void SetToZero()
        {
            for (int i = 0; i < rlen; i++)
            {
                for (int j = 0; j < clen; j++)
                {
                    fMatrix[i, j] = 0;
                }
            }
        }

        protected void SetToOnes()
        {
            for (int i = 0; i < rlen; i++)
            {
                for (int j = 0; j < clen; j++)
                {
                    fMatrix[i, j] = 1;
                }
            }
        }
        /// <summary>
        /// 把矩阵转为单位矩阵
        /// </summary>
        protected void SetToUnit()
        {
            for (int i = 0; i < rlen; i++)
            {
                for (int j = 0; j < clen; j++)
                {
                    if (i == j)
                    {
                        fMatrix[i, j] = 1;
                    }
                    else
                    {
                        fMatrix[i, j] = 0;
                    }
                }
            }
        }
        /// <summary>
        /// 矩阵转置
        /// </summary>
        protected void SetToTranspose()
        {
            // A separate array is needed because transposing in place would overwrite entries
            // before they are read; copying [0,1] into [1,0] would lose the old [1,0].
            double[,] tMatrix = new double[rlen, clen];
            for (int i = 0; i < rlen; i++)
            {
                for (int j = 0; j < clen; j++)
                {
                    tMatrix[j, i] = fMatrix[i, j];
                }
            }
            fMatrix = tMatrix;
        }
        /// <summary>
        /// 转换为Media Matrix
        /// </summary>

        public static implicit operator Matrix(MatrixHelp d3)
        {
            // A null instance yields Matrix's default value.
            Matrix matrix = new Matrix();
            if (d3 != null && d3.fMatrix != null)
            {
                // Keeps only the 2D affine part: the upper-left 2x2 block, with row 3's first two
                // entries becoming OffsetX and OffsetY. The z row, the z column and column 3 are
                // dropped.
                matrix = new Matrix(d3.fMatrix[0, 0], d3.fMatrix[0, 1], d3.fMatrix[1, 0], d3.fMatrix[1, 1], d3.fMatrix[3, 0], d3.fMatrix[3, 1]);

            }
            return matrix;
        }

        public static implicit operator Matrix3D(MatrixHelp d3)
        {
            Matrix3D matrix = new Matrix3D();
            if (d3 != null && d3.fMatrix != null)
            {
                // Passed row by row, so row 3's first three entries become OffsetX, OffsetY and
                // OffsetZ, mirroring the reverse conversion below.
                matrix = new Matrix3D(d3.fMatrix[0, 0], d3.fMatrix[0, 1], d3.fMatrix[0, 2], d3.fMatrix[0, 3],
                    d3.fMatrix[1, 0], d3.fMatrix[1, 1], d3.fMatrix[1, 2], d3.fMatrix[1, 3],
                    d3.fMatrix[2, 0], d3.fMatrix[2, 1], d3.fMatrix[2, 2], d3.fMatrix[2, 3],
                    d3.fMatrix[3, 0], d3.fMatrix[3, 1], d3.fMatrix[3, 2], d3.fMatrix[3, 3]);
                
            }
            return matrix;
        }


        /// <summary>
        /// Row i maps to M(i+1)1..M(i+1)4, except row 3, which takes OffsetX, OffsetY, OffsetZ and
        /// M44.
        /// </summary>
        public static implicit operator MatrixHelp(Matrix3D m3)
        {
            // The result is a new instance whose array is filled from the struct's values, so it
            // shares no storage with m3.
            MatrixHelp mh = new MatrixHelp();
            mh.fMatrix[0, 0] = m3.M11;
            mh.fMatrix[0, 1] = m3.M12;
            mh.fMatrix[0, 2] = m3.M13;
            mh.fMatrix[0, 3] = m3.M14;

            mh.fMatrix[1, 0] = m3.M21;
            mh.fMatrix[1, 1] = m3.M22;
            mh.fMatrix[1, 2] = m3.M23;
            mh.fMatrix[1, 3] = m3.M24;

            mh.fMatrix[2, 0] = m3.M31;
            mh.fMatrix[2, 1] = m3.M32;
            mh.fMatrix[2, 2] = m3.M33;
            mh.fMatrix[2, 3] = m3.M34;

            mh.fMatrix[3, 0] = m3.OffsetX;
            mh.fMatrix[3, 1] = m3.OffsetY;
            mh.fMatrix[3, 2] = m3.OffsetZ;
            mh.fMatrix[3, 3] = m3.M44;

            return mh;
        }


        /// <summary>
        /// Changes m1 and returns it, so a = b + c alters b as well. A null operand throws
        /// NullReferenceException.
        /// </summary>
        public static MatrixHelp operator +(MatrixHelp m1, MatrixHelp m2)
        {
            for (int i = 0; i < rlen; i++)
            {
                for (int j = 0; j < clen; j++)
                {
                    m1.fMatrix[i, j] += m2.fMatrix[i, j];                    
                }
            }
            return m1;
        }

        /// <summary>
        /// Like +, this subtracts into m1 itself and returns it.
        /// </summary>
        public static MatrixHelp operator -(MatrixHelp m1, MatrixHelp m2)
        {
            for (int i = 0; i < rlen; i++)
            {
                for (int j = 0; j < clen; j++)
                {
                    m1.fMatrix[i, j] -= m2.fMatrix[i, j];
                }
            }
            return m1;
        }

        /// <summary>
        /// Entry (i,j) is row i of m1 dotted with column j of m2. For example, Translation(1,0,0) *
        /// Scale(2) gives row 3 = (2,0,0,1), so with row vectors m1 is applied first and then m2.
        /// </summary>
        public static MatrixHelp operator *(MatrixHelp m1, MatrixHelp m2)
        {
            MatrixHelp m = new MatrixHelp();
            for (int i = 0; i < rlen; i++)
            {
                for (int j = 0; j < clen; j++)
                {
                    m[i,j] = m1[i,0]*m2[0,j]+m1[i,1]*m2[1,j]+m1[i,2]*m2[2,j]+m1[i,3]*m2[3,j];
                }
            }
            return m;
        }


        /// <summary>
        /// m1 times the inverse of m2, as a new instance; a matrix with no inverse throws
        /// InvalidOperationException.
        /// </summary>
        public static MatrixHelp operator /(MatrixHelp m1, MatrixHelp m2)
        {
            // The implicit conversion copies m2 into a Matrix3D struct, so Invert leaves m2 itself
            // unchanged.
            Matrix3D inverse = m2;
            inverse.Invert();
            return m1 * (MatrixHelp)inverse;
        }

        /// <summary>
        /// 交错矩阵，用于实现错切变换
        /// </summary>
        public MatrixHelp Interlace(double s, double t, AxisType at)
        {
            SetToUnit();
            // Each case writes two off-diagonal entries into an identity. As row vectors, x gives
            // x' = x + s·z and y' = y + t·z; z gives x' = x + s·y and z' = z + t·y; y gives y' = y
            // + s·x and z' = z + t·x.
            switch (at)
            {
                case AxisType.x:
                    fMatrix[2, 0] = s;
                    fMatrix[2, 1] = t;

                    break;
                case AxisType.z:
                    fMatrix[1, 0] = s;
                    fMatrix[1, 2] = t;

                    break;
                case AxisType.y:
                    fMatrix[0, 1] = s;
                    fMatrix[0, 2] = t;

                    break;

            }

            return this;
        }

        public void ResetMatrix()
        {
            // Same result as SetToZero, but it allocates a new zeroed array instead.
            fMatrix = new double[rlen, clen];
        }

        /// <summary>
        /// 缩放矩阵
        /// </summary>
        public MatrixHelp Scale(double scalefactor)
        {
            // The three diagonal entries take the factor and M44 stays 1, so w is preserved. For
            // example, Scale(2) maps the point (1,1,1) to (2,2,2).
            SetToZero();
            fMatrix[0, 0] = scalefactor;
            fMatrix[1, 1] = scalefactor;
            fMatrix[2, 2] = scalefactor;

            fMatrix[3, 3] = 1;

            return this;
        }

        public MatrixHelp Scale(double dx, double dy, double dz)
        {
            SetToZero();
            fMatrix[0, 0] = dx;
            fMatrix[1, 1] = dy;
            fMatrix[2, 2] = dz;

            fMatrix[3, 3] = 1;

            return this;
        }

        /// <summary>
        /// 绕AxisType轴旋转
        /// </summary>
        public MatrixHelp Spin(double angle, AxisType st)
        {
            // angle is in radians, as Math.Cos and Math.Sin expect. Tracing the z case with angle
            // π/2 as a row vector: (1,0,0) gives x' = 1·0 = 0 and y' = 1·(−1) = −1, i.e. (0,−1,0).
            SetToUnit();
            switch (st)
            {
                case AxisType.x://绕X轴旋转

                    fMatrix[1, 1] = Math.Cos(angle);
                    fMatrix[1, 2] = -Math.Sin(angle);
                    fMatrix[2, 1] = Math.Sin(angle);
                    fMatrix[2, 2] = Math.Cos(angle);

                    break;
                case AxisType.y://绕Y轴旋转

                    fMatrix[0, 0] = Math.Cos(angle);
                    fMatrix[0, 2] = Math.Sin(angle);
                    fMatrix[2, 0] = -Math.Sin(angle);
                    fMatrix[2, 2] = Math.Cos(angle);

                    break;
                case AxisType.z://绕Z轴旋转

                    fMatrix[0, 0] = Math.Cos(angle);
                    fMatrix[0, 1] = -Math.Sin(angle);
                    fMatrix[1, 0] = Math.Sin(angle);
                    fMatrix[1, 1] = Math.Cos(angle);

                    break;

            }
            return this;

        }

        /// <summary>
        /// 平移变换
        /// </summary>
        public MatrixHelp Translation(double x, double y, double z)
        {
            // Row 3 holds the offset, so a row vector with w = 1 moves from (0,0,0) to (x,y,z).
            SetToUnit();
            fMatrix[3, 0] = x;
            fMatrix[3, 1] = y;
            fMatrix[3, 2] = z;
            return this;
        }

        /// <summary>
        /// 矩阵和投影矩阵关联
        /// </summary>
        public void Update()
        {
            // The assignment converts through the implicit Matrix3D operator into a struct value.
            // Later changes to this matrix reach the projection only after another Update call.
            pMatrix3DProjection.ProjectionMatrix = this;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached; otherwise passes pn as the property name.
        /// </summary>
        protected virtual void OnPropertyChanged(string pn)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(pn));
            }
        }

        /// <summary>
        /// 矩阵内的值被改变，数值比原来扩大倍数
        /// </summary>
        public void NumberBy(double v)
        {
            // Scales every entry, including row 3 and M44. For example, an identity with v = 2
            // becomes 2 on the whole diagonal, so w is doubled too.
            for (int i = 0; i < rlen; i++)
            {
                for (int j = 0; j < clen; j++)
                {
                    fMatrix[i, j] *= v;
                }
            }
        }
        /// <summary>
        /// 矩阵内的值被改变，数值比原来扩大倍数
        /// </summary>
        public void NumberBy(double v, byte rc, NumberByType nbt)
        {
            // rc picks a row or a column by index. A value above 3 throws IndexOutOfRangeException
            // through the indexer.
            switch (nbt)
            {
                case NumberByType.row:
                    for (int j = 0; j < clen; j++)
                    {
                        this[rc, j] *= v;
                    }
                    break;
                case NumberByType.column:
                    for (int i = 0; i < rlen; i++)
                    {
                        this[i, rc] *= v;
                    }
                    break;
            }
        }
    }
}
