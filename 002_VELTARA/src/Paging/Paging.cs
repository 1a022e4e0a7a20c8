/*
 * Groups rendered PDF pages into rows of thumbnails and defines the loader and event types around
 * them. AssemblyLoader's static constructor hooks the AppDomain resolve events and then loads an
 * assembly whose bytes sit in a manifest resource. ThumbnailBuilder reads its layout from a
 * PageSettings instance. It gets a page count and bitmaps from PdfRenderer and collects the
 * resulting Thumbnail objects into rows. Most of its constants come from EmbeddedNumbers at fixed
 * offsets. The two EventArgs classes carry read-only signature placement and verification data.
 */
using System;

namespace Paging {
		internal class AssemblyLoader
		{
			/// <summary>
			/// The handlers are subscribed before Assembly.Load, because that load can only succeed
			/// through OnAssemblyResolve, which supplies bytes from this assembly's resource.
			/// </summary>
			static AssemblyLoader()
			{
				AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(OnResourceResolve);
				AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
				System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
				string resourceName = GetResourceName(executingAssembly);
				resourceAssembly = System.Reflection.Assembly.Load(resourceName);
			}

			private static readonly System.Reflection.Assembly resourceAssembly;

			public AssemblyLoader()
			{
			}

			/// <summary>
			/// Empty on purpose: calling it forces the static constructor to run, so the handlers
			/// are in place from that point.
			/// </summary>
			internal static void Preload()
			{
			}

			/// <summary>
			/// Matches by prefix against the generated resource name. Any other request gets null,
			/// so the runtime goes on with its normal failure or other handlers.
			/// </summary>
			private static System.Reflection.Assembly OnAssemblyResolve(object sender, System.ResolveEventArgs args)
			{
				System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
				string resourceName = GetResourceName(executingAssembly);
				if (args.Name.StartsWith(resourceName))
				{
					System.IO.Stream stream = executingAssembly.GetManifestResourceStream(resourceName);
					byte[] data = StreamUtil.ReadBytes(97L, stream);
					return System.Reflection.Assembly.Load(data);
				}
				return null;
			}

			/// <summary>
			/// Keeps the simple name before the first comma and appends '&amp;'. For example,
			/// "Name, Culture=neutral" becomes "Name&amp;".
			/// </summary>
			private static string GetResourceName(System.Reflection.Assembly assembly)
			{
				string resourceName = assembly.FullName;
				int commaIndex = resourceName.IndexOf(',');
				if (commaIndex >= 0)
				{
					resourceName = resourceName.Substring(0, commaIndex);
				}
				return resourceName + '&';
			}

			/// <summary>
			/// Answers only for resource names that the loaded assembly lists exactly. While
			/// resourceAssembly is still null, for example during the static constructor, it
			/// returns null.
			/// </summary>
			private static System.Reflection.Assembly OnResourceResolve(object sender, System.ResolveEventArgs args)
			{
				if (resourceAssembly == null)
				{
					return resourceAssembly;
				}
				string[] resourceNames = resourceAssembly.GetManifestResourceNames();
				int nameCount = resourceNames.Length;
				for (int index = 0; index < nameCount; index++)
				{
					if (resourceNames[index] == args.Name)
					{
						return resourceAssembly;
					}
				}
				return null;
			}
		}
	}
namespace Paging {
		/// <summary>
		/// Mutable layout options for a thumbnail request: columns per row, view type, right
		/// padding, rotation and render scale.
		/// </summary>
		internal class PageSettings
		{
			private int columns;

			private float rightPadding;

			private VELTARA.PdfViewer.ViewType viewType;

			private float scale;

			private VELTARA.PdfViewer.ImageRotation rotation;

			public PageSettings(int columns, VELTARA.PdfViewer.ViewType viewType, float rightPadding, VELTARA.PdfViewer.ImageRotation rotation, float scale)
			{
				this.columns = columns;
				this.scale = scale;
				this.viewType = viewType;
				// For the zero value of ViewType, the caller's padding is ignored and an embedded
				// value is used instead.
				this.rightPadding = viewType == default(VELTARA.PdfViewer.ViewType) ? EmbeddedNumbers.ReadSingle(483) : rightPadding;
				this.rotation = rotation;
			}

			public int Columns
			{
				get
				{
					return columns;
				}
				set
				{
					columns = value;
				}
			}

			public float RightPadding
			{
				get
				{
					return rightPadding;
				}
				set
				{
					rightPadding = value;
				}
			}

			public VELTARA.PdfViewer.ViewType ViewType
			{
				get
				{
					return viewType;
				}
				set
				{
					viewType = value;
				}
			}

			public float Scale
			{
				get
				{
					return scale;
				}
				set
				{
					scale = value;
				}
			}

			public VELTARA.PdfViewer.ImageRotation Rotation
			{
				get
				{
					return rotation;
				}
				set
				{
					rotation = value;
				}
			}
		}
	}
namespace Paging {
		/// <summary>
		/// Immutable page size plus the gaps between pages. For example, a base of 100x140 with a
		/// vertical gap of 10 and a horizontal gap of 5 gives a PaddedSize of 105x150.
		/// </summary>
		internal class PageMetrics
		{
			private System.Drawing.SizeF baseSize;

			private float verticalGap;

			private float horizontalGap;

			public PageMetrics(System.Drawing.SizeF baseSize, float verticalGap, float horizontalGap)
			{
				this.baseSize = baseSize;
				this.verticalGap = verticalGap;
				this.horizontalGap = horizontalGap;
			}

			public System.Drawing.SizeF BaseSize
			{
				get
				{
					return baseSize;
				}
				private set
				{
					baseSize = value;
				}
			}

			public float VerticalGap
			{
				get
				{
					return verticalGap;
				}
				private set
				{
					verticalGap = value;
				}
			}

			public float HorizontalGap
			{
				get
				{
					return horizontalGap;
				}
				private set
				{
					horizontalGap = value;
				}
			}

			public System.Drawing.SizeF PaddedSize
			{
				get
				{
					return	new System.Drawing.SizeF(BaseSize.Width + horizontalGap, BaseSize.Height + verticalGap);
				}
			}
		}
	}
namespace Paging {
		internal class ThumbnailBuilder : IPageSource<System.Collections.Generic.IEnumerable<Thumbnail>>
		{
			private string filePath;

			private int pageLimit;

			private bool countInRows;

			private PageSettings settings;

			/// <summary>
			/// Starts at an embedded value that GetPageCount treats as the "not yet counted" marker
			/// when it matches the value at offset 487.
			/// </summary>
			private int pageCount = EmbeddedNumbers.ReadInt32(599);

			public ThumbnailBuilder(string filePath, int pageLimit, PageSettings settings, bool countInRows)
			{
				this.filePath = filePath;
				this.pageLimit = pageLimit;
				this.settings = settings;
				this.countInRows = countInRows;
			}

			public PageSettings Settings
			{
				get
				{
					return settings;
				}
				private set
				{
					settings = value;
				}
			}

			/// <summary>
			/// Queries PdfRenderer lazily and caches the result. If the renderer ever returned the
			/// marker value, it would be queried again on every call.
			/// </summary>
			public int GetPageCount()
			{
				if (pageCount == EmbeddedNumbers.ReadInt32(487))
				{
					pageCount = PdfRenderer.GetPageCount(filePath);
				}
				return pageCount;
			}

			/// <summary>
			/// start comes in as a row index and becomes a page index via start*columns plus an
			/// embedded offset. With countInRows set, count is in rows, so 2 rows at 3 columns
			/// becomes 6 pages. One view type gets its first block sized separately, capped by
			/// pageLimit, and shifts later starts back.
			/// </summary>
			public System.Collections.Generic.IList<System.Collections.Generic.IEnumerable<Thumbnail>> GetPages(int start, int count)
			{
				int columns = Settings.Columns;
				VELTARA.PdfViewer.ViewType viewType = Settings.ViewType;
				start = start * columns + EmbeddedNumbers.ReadInt32(491);
				if (countInRows)
				{
					count *= columns;
				}
				if ((int)viewType == EmbeddedNumbers.ReadInt32(495))
				{
					if (start == EmbeddedNumbers.ReadInt32(499))
					{
						count = System.Math.Min(pageLimit, countInRows ? EmbeddedNumbers.ReadInt32(507) + columns : EmbeddedNumbers.ReadInt32(503));
					}
					else
					{
						start -= EmbeddedNumbers.ReadInt32(511);
					}
				}
				int lastPage = System.Math.Min(GetPageCount(), start + count - EmbeddedNumbers.ReadInt32(515));
				System.Collections.Generic.List<System.Collections.Generic.IEnumerable<Thumbnail>> rows = new System.Collections.Generic.List<System.Collections.Generic.IEnumerable<Thumbnail>>();
				System.Collections.Generic.List<Thumbnail> row = new System.Collections.Generic.List<Thumbnail>(columns);
				// A one-page shift for one view type, so the parity test below picks the opposite
				// pages for the right margin.
				int offset = (int)viewType == EmbeddedNumbers.ReadInt32(519) ? 1 : 0;
				int page = System.Math.Min(GetPageCount(), start);
				// Using Max keeps the upper bound at or above start, so the starting page is still
				// rendered when lastPage falls below it. Both ends are clipped to GetPageCount().
				while (page <= System.Math.Min(GetPageCount(), System.Math.Max(start, lastPage)))
				{
					bool addedAlone = false;
					System.Windows.Forms.Padding margin = new System.Windows.Forms.Padding(EmbeddedNumbers.ReadInt32(523), EmbeddedNumbers.ReadInt32(527), (int)Settings.RightPadding, EmbeddedNumbers.ReadInt32(531));
					// The bitmap is disposed when this block ends, so the thumbnail keeps only
					// what GetPixelBytes returns.
					using (System.Drawing.Bitmap bitmap = PdfRenderer.RenderPage(filePath, page, Settings.Scale))
					{
						// Non-default rotations pick a RotateFlipType from the embedded table, and
						// RotateFlip then changes the bitmap in place before its bytes are read.
						if (Settings.Rotation != default(VELTARA.PdfViewer.ImageRotation))
						{
							System.Drawing.RotateFlipType rotateFlip = (System.Drawing.RotateFlipType)EmbeddedNumbers.ReadInt32(535);
							if ((int)Settings.Rotation != EmbeddedNumbers.ReadInt32(539))
							{
								rotateFlip = (System.Drawing.RotateFlipType)((int)Settings.Rotation == EmbeddedNumbers.ReadInt32(543) ? EmbeddedNumbers.ReadInt32(551) : EmbeddedNumbers.ReadInt32(547));
							}
							bitmap.RotateFlip(rotateFlip);
						}
						if (page == EmbeddedNumbers.ReadInt32(555) && (int)viewType == EmbeddedNumbers.ReadInt32(559) || (page + offset) % EmbeddedNumbers.ReadInt32(563) == 0)
						{
							margin.Right = EmbeddedNumbers.ReadInt32(567);
						}
						Thumbnail thumbnail = new Thumbnail();
						thumbnail.Pixels = BitmapBytes.GetPixelBytes(bitmap);
						thumbnail.Margin = margin;
						// One page under one view type goes into its own array, added straight to
						// rows. addedAlone stops the row flush below from also treating it as part
						// of the current row.
						if ((int)viewType == EmbeddedNumbers.ReadInt32(571) && page == EmbeddedNumbers.ReadInt32(575))
						{
							Thumbnail[] single = new Thumbnail[EmbeddedNumbers.ReadInt32(579)];
							single[EmbeddedNumbers.ReadInt32(583)] = thumbnail;
							rows.Add(single);
							addedAlone = true;
						}
						else
						{
							row.Add(thumbnail);
						}
					}
					// A row is flushed once it holds a multiple of columns or when the last page
					// is reached. columns must be nonzero, or the modulo throws.
					if (!addedAlone && (row.Count % columns == 0 || page == lastPage))
					{
						rows.Add(row);
						if (page == lastPage)
						{
							// Only a short final row gets its last entry's margin replaced by a
							// uniform one.
							if (row.Count % columns != 0)
							{
								row[row.Count - EmbeddedNumbers.ReadInt32(587)].Margin = new System.Windows.Forms.Padding(EmbeddedNumbers.ReadInt32(591));
							}
						}
						// No new list is made after the last page, so the row just added stays the
						// final entry.
						if (page < lastPage)
						{
							row = new System.Collections.Generic.List<Thumbnail>(columns);
						}
					}
					page += EmbeddedNumbers.ReadInt32(595);
				}
				// Rows can be shorter than columns: the final partial row, and any single-page
				// array.
				return rows;
			}
		}
	}
namespace VELTARA.PdfViewer {
using Paging;

	/// <summary>
	/// Read-only description of where a signature goes: page index, position (passed as x and y,
	/// exposed as Llx and Lly), size and rotation, all fixed by the constructor.
	/// </summary>
	public class AddSignatureEventArgs : System.EventArgs
	{
		private int pageIndex;

		private int llx;

		private int lly;

		private int width;

		private int height;

		private int rotation;

		public int PageIndex
		{
			get
			{
				return pageIndex;
			}
		}

		public int Llx
		{
			get
			{
				return llx;
			}
		}

		public int Lly
		{
			get
			{
				return lly;
			}
		}

		public int Width
		{
			get
			{
				return width;
			}
		}

		public int Height
		{
			get
			{
				return height;
			}
		}

		public int Rotation
		{
			get
			{
				return rotation;
			}
		}

		public AddSignatureEventArgs(int page, int x, int y, int width, int height, int rotation)
		{
			pageIndex = page;
			llx = x;
			lly = y;
			this.width = width;
			this.height = height;
			this.rotation = rotation;
		}
	}

	/// <summary>
	/// Each constructor fills only its own fields. The status form leaves FileName and
	/// SignatureName null, and the name form leaves VerifyStatus at 0.
	/// </summary>
	public class SignatureVerifiedEventArgs : EventArgs
	{
		private int verifyStatus;

		private string fileName;

		private string signatureName;

		public int VerifyStatus
		{
			get
			{
				return verifyStatus;
			}
		}

		public string FileName
		{
			get
			{
				return fileName;
			}
		}

		public string SignatureName
		{
			get
			{
				return signatureName;
			}
		}

		public SignatureVerifiedEventArgs(int status)
		{
			this.verifyStatus = status;
		}

		public SignatureVerifiedEventArgs(string fileName, string signatureName)
		{
			this.fileName = fileName;
			this.signatureName = signatureName;
		}
	}
}
