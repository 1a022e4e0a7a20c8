/*
 * Mutable bundle of layout and rendering settings that PageRowProvider reads: column count, gap,
 * view type, zoom and rotation.
 */
using VELTARA.PdfViewer;

namespace App.ErrorLogging
{
	class RenderOptions
	{
		int columns;

		float gap;

		ViewType viewType;

		float zoom;

		ImageRotation rotation;

		public RenderOptions(
			int columns,
			ViewType viewType,
			float gap,
			ImageRotation rotation,
			float zoom
		)
		{
			this.columns  = columns;
			this.zoom     = zoom;
			this.viewType = viewType;
			// The gap is kept only when the view type is not the enum's default value; otherwise
			// it is stored as 0, though the Gap setter can change it afterwards.
			this.gap      = viewType != default(ViewType) ? gap : 0;
			this.rotation = rotation;
		}

		public int Columns
		{
			get => columns;
			set => columns = value;
		}

		public float Gap
		{
			get => gap;
			set => gap = value;
		}

		public ViewType ViewType
		{
			get => viewType;
			set => viewType = value;
		}

		public float Zoom
		{
			get => zoom;
			set => zoom = value;
		}

		public ImageRotation Rotation
		{
			get => rotation;
			set => rotation = value;
		}
	}
}
