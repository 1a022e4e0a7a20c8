/*
 * Holds one process-wide static, WorkingDir, which stays null until assigned.
 */
using System;

namespace SecurePdf2 
{
    public static class _Global
    {
        public static String WorkingDir = null; 
    }
}
