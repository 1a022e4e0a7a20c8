/*
 * Event payload that carries one PageRotation value, exposed read-only as Document.
 */
using System;

namespace App.ErrorLogging
{
	class DocumentEventArgs : EventArgs
	{
		PageRotation document;

		public DocumentEventArgs(PageRotation document)
		{
			this.document = document;
		}

		public PageRotation Document => document;
	}
}
