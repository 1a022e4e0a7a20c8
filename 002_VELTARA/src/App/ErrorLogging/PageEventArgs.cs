/*
 * Event payload pairing a PageRotation with a PageOptions and a text message; no member changes
 * the fields after construction.
 */
using System;
using VELTARA.PdfViewer;

namespace App.ErrorLogging
{
	class PageEventArgs : EventArgs
	{
		PageRotation document;

		PageOptions page;

		string message;

		public PageEventArgs(PageRotation document, PageOptions page,
			string message)
		{
			this.document = document;
			this.page = page;
			this.message = message;
		}

		public PageEventArgs(PageRotation document, PageOptions page)
		{
			this.document = document;
			this.page = page;
			// The two-argument form stores an empty string, so Message is not null when this
			// constructor is used.
			message = "";
		}

		public PageRotation Document => document;

		public PageOptions Page => page;

		public string Message => message;
	}
}
