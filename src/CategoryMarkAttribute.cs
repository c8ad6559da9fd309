/*
 * Category attribute that reports its own type as TypeId, so attributes of this kind are
 * identified by type.
 */
using System;
using System.ComponentModel;

[AttributeUsage(AttributeTargets.All, AllowMultiple=false)]
sealed class CategoryMarkAttribute : CategoryAttribute
{
	public override object TypeId
	{
		get
		{
			return typeof(CategoryMarkAttribute);
		}
	}
}
