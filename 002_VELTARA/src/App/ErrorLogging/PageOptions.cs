/*
 * Bit flags, each option a distinct power of two, so values combine with bitwise OR and are tested
 * with AND; None is zero.
 */
namespace App.ErrorLogging
{
    using System;

    [Flags]
    internal enum PageOptions
    {
        None = 0,

        Option1 = 1,

        Option2 = 2,

        Option3 = 4,

        Option4 = 8,

        Option5 = 16,

        Option6 = 32,

        Option7 = 64,

        Option8 = 128,

        Option9 = 256,

        Option10 = 512,

        Option11 = 1024,

        Option12 = 2048,

        Option13 = 4096,
    }
}
