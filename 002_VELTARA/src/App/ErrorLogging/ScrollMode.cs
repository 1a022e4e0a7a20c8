/*
 * Scroll directions: vertical only, horizontal only, or along both axes.
 */
namespace App.ErrorLogging
{
    internal enum ScrollMode
    {
        Vertical,
        Horizontal,
        Both
    }
}
