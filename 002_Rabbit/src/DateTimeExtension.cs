/*
 * Extension on DateTime whose ConvertFromLanguage returns the value unchanged.
 */
using System;

public static class DateTimeExtension
{
    public static DateTime ConvertFromLanguage(this DateTime self)
    {
        return self;
    }
}
