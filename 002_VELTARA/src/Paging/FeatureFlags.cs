/*
 * Combinable bit-flag enum of thirteen single-bit values, with None as zero.
 */
using System;
using VELTARA.PdfViewer;

namespace Paging {
	[Flags]
	internal enum FeatureFlags {
		None = 0x0,
		Bit0 = 0x1,
		Bit1 = 0x2,
		Bit2 = 0x4,
		Bit3 = 0x8,
		Bit4 = 0x10,
		Bit5 = 0x20,
		Bit6 = 0x40,
		Bit7 = 0x80,
		Bit8 = 0x100,
		Bit9 = 0x200,
		Bit10 = 0x400,
		Bit11 = 0x800,
		Bit12 = 0x1000,
	}
}
