/*
 * Six float components of a 2D affine transform: scale, skew and translation along each axis.
 */
namespace App.ErrorLogging
{
    using System.Diagnostics.CodeAnalysis;

    internal struct AffineMatrix
    {
        public float ScaleX;

        public float SkewY;

        public float SkewX;

        public float ScaleY;

        public float TranslateX;

        public float TranslateY;
    }
}
