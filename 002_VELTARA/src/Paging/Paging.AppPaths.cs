/*
 * Holds shared static values: a page selection list and two folder paths built by formatting
 * embedded strings.
 */
using System;
using System.Collections.Generic;

namespace Paging {
		internal class AppPaths
		{
			public AppPaths()
			{
			}

			public static List<int> selectedPages = null;

			public static string appDataFolder = string.Format(EmbeddedStrings.ReadString(265), Environment.GetFolderPath((Environment.SpecialFolder)EmbeddedNumbers.ReadInt32(603)));

			/// <summary>
			/// Static field initializers run in textual order, so this must stay below
			/// appDataFolder, which it reads.
			/// </summary>
			public static string dataFolder = string.Format(EmbeddedStrings.ReadString(302), appDataFolder);
		}
	}
