/*
 * Returns true when a string is non-null, starts with "Basement:" and ends with ")".
 */
using System;

namespace Silver.Blazor.Editor.Data
{
	public static class BasementValidator
	{
		public static bool IsBasement(string? val)
		{
            return val != null && val.StartsWith("Basement:") && val.EndsWith(")");
        }
        public static bool IsConstant(string val)
        {
            return true;
        }
    }
}
