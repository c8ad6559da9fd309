/*
 * Tells whether a list has any element; a null list throws ArgumentNullException.
 */
using System.Collections.Generic;
using System;

static class ListChecks
{
	internal static bool HasElements<T>(List<T> list)
	{
		if (list == null)
		{
			throw new ArgumentNullException();
		}
		return list.Count > 0;
	}
}
