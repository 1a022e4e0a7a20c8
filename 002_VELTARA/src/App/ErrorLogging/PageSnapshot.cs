/*
 * Holds one page's state as plain fields: name, flags, timestamps, image bytes, bounds, number and
 * option-keyed annotation text. Its arrays and dictionary are null by default and shared between
 * copies.
 */
namespace App.ErrorLogging
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using VELTARA.PdfViewer;
    internal struct PageSnapshot
    {
        public string Name;

        public bool IsSelected;

        public DateTime CreatedAt;

        public DateTime ModifiedAt;

        public byte[] Thumbnail;

        public byte[] ImageData;

        public Rectangle Bounds;

        public int PageNumber;

        public Dictionary<PageOptions, string> Annotations;

        public bool IsVisible;
    }
}
