/*
 * Loads one manifest resource into a byte array once, in the static constructor. ReadString
 * decodes length-prefixed UTF-16 strings from it by offset, using the same prefix format as
 * EmbeddedNumbers.CopyBlock.
 */
using System;
using System.IO;
using System.Reflection;

namespace Paging {
		internal class EmbeddedStrings
		{
			internal static readonly byte[] stringData;

			static EmbeddedStrings()
			{
				if (stringData == null)
				{
					string resourceName = "VkdDQS5QZGZWaWV3ZXIk";
					byte[] nameBytes = System.Convert.FromBase64String(resourceName);
					resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
					System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
					stringData = StreamUtil.ReadBytes(97L, stream);
				}
			}

			public EmbeddedStrings()
			{
			}

			/// <summary>
			/// The length counts bytes, not characters, so a length of 10 decodes 5 UTF-16
			/// characters. Interning makes equal strings share one instance, and a zero length
			/// gives string.Empty.
			/// </summary>
			internal static string ReadString(int offset)
			{
				int length = 0;
				if ((stringData[offset] & 128) == 0)
				{
					length = stringData[offset];
					offset++;
				}
				else if ((stringData[offset] & 64) == 0)
				{
					length = (stringData[offset] & ~128) << 8;
					length |= stringData[offset + 1];
					offset += 2;
				}
				else
				{
					length = (stringData[offset] & ~192) << 24;
					length |= stringData[offset + 1] << 16;
					length |= stringData[offset + 2] << 8;
					length |= stringData[offset + 3];
					offset += 4;
				}
				if (length < 1)
				{
					return string.Empty;
				}
				string text = System.Text.Encoding.Unicode.GetString(stringData, offset, length);
				return string.Intern(text);
			}
		}
	}
