/*
 * Treats null, DBNull and any value whose ToString text is empty as lacking a value.
 */
using System;

namespace Registration.Helper
{
    public static class ObjectEx
    {
        public static bool HasValue(this Object value)
        {
            return (value != null && value != DBNull.Value && value.ToString() != String.Empty);
        }
    }
}
