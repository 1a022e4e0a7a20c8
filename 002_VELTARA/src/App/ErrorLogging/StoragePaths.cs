/*
 * Builds storage paths once, when the type is first used, by formatting templates read from
 * embedded resources.
 */
using System;
using System.Collections.Generic;

namespace App.ErrorLogging
{
    class StoragePaths
    {
        static public List<int> SelectedPages = null;
        public static string AppDataPath = string.Format(EmbeddedResources.ReadPackedString(9505), Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
        /// <summary>
        /// Static initializers run in textual order, so this line must stay below AppDataPath,
        /// whose value it formats.
        /// </summary>
        public static string CachePath = string.Format(EmbeddedResources.ReadPackedString(9542), AppDataPath);
    }
}
