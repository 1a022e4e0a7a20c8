/*
 * Loads one manifest resource into a byte array once, in the static constructor, and serves
 * numbers from it by byte offset. The Read methods decode primitives with BitConverter in the
 * platform's byte order, while CopyBlock reads a length-prefixed run of bytes.
 */
using System;
using System.IO;
using System.Reflection;

namespace Paging {
		internal class EmbeddedNumbers
		{
			internal static readonly byte[] blob;

			static EmbeddedNumbers()
			{
				if (blob == null)
				{
					string resourceName = "VkdDQS5QZGZWaWV3ZXIl";
					byte[] nameBytes = System.Convert.FromBase64String(resourceName);
					resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
					System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
					blob = StreamUtil.ReadBytes(97L, stream);
				}
			}

			internal readonly int blobSize;

			public EmbeddedNumbers()
			{
			}

			internal static int ReadInt32(int offset)
			{
				return System.BitConverter.ToInt32(blob, offset);
			}

			internal static long ReadInt64(int offset)
			{
				return System.BitConverter.ToInt64(blob, offset);
			}

			internal static float ReadSingle(int offset)
			{
				return System.BitConverter.ToSingle(blob, offset);
			}

			internal static double ReadDouble(int offset)
			{
				return System.BitConverter.ToDouble(blob, offset);
			}

			/// <summary>
			/// The length prefix has three forms: a top bit of 0 gives a one-byte length of 0 to
			/// 127; a 10 prefix gives 14 bits over two bytes, so 0x81 0x02 gives 258; an 11 prefix
			/// gives 30 bits over four bytes. The data starts right after the prefix.
			/// </summary>
			internal static void CopyBlock(Array target, int offset)
			{
				int length = 0;
				if ((blob[offset] & 128) == 0)
				{
					length = blob[offset];
					offset++;
				}
				else if ((blob[offset] & 64) == 0)
				{
					length = (blob[offset] & ~128) << 8;
					length |= blob[offset + 1];
					offset += 2;
				}
				else
				{
					length = (blob[offset] & ~192) << 24;
					length |= blob[offset + 1] << 16;
					length |= blob[offset + 2] << 8;
					length |= blob[offset + 3];
					offset += 4;
				}
				// A zero length returns without touching target.
				if (length < 1)
				{
					return;
				}
				// Copies into target from its index 0. Buffer.BlockCopy throws if target is not a
				// primitive array or has fewer bytes than length.
				System.Buffer.BlockCopy(blob, offset, target, 0, length);
			}
		}
	}
