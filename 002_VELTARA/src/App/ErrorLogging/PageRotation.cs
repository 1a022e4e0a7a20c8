/*
 * Quarter-turn rotation states whose underlying values 0 to 3 follow angle order.
 */
namespace App.ErrorLogging
{
    internal enum PageRotation
    {
        None,
        Rotate90,
        Rotate180,
        Rotate270,
    }
}
