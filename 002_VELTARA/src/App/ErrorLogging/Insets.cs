/*
 * Four integer edge offsets, one for each side of a rectangle.
 */
namespace App.ErrorLogging
{
    using System.Diagnostics.CodeAnalysis;

    internal struct Insets
    {
        public int Left;

        public int Top;

        public int Right;

        public int Bottom;
    }
}
