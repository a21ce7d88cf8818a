/*
 * Marker attribute with no data, allowed only on methods.
 */
using System;

[AttributeUsage(System.AttributeTargets.Method)]
public class ExposeMethodInEditorAttribute : Attribute
{
    public ExposeMethodInEditorAttribute()
    {

    }
}
