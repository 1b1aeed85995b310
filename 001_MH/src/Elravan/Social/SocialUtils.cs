/*
 * Helpers over social data: a typed lookup in a data-type dictionary that falls back to the type's
 * default, and a reverse search of SocialManager's friends id map that returns the first key whose
 * value equals the given user id, or null.
 */
using System.Collections.Generic;

namespace Elravan.Social
{
    public static class SocialUtils
    {
        /// <summary>
        /// A missing key gives default(T), for example null or 0. A stored value of another type
        /// makes the cast throw InvalidCastException.
        /// </summary>
        public static T Parse<T>( this Dictionary<DataType, object> data, DataType dataType )
        {
            object value;
            if( data.TryGetValue( dataType, out value ) )
            {
                return (T)value;
            }

            return default(T);
        }

        public static string GetSocialId( SocialPlatform platform, string userId )
        {
            var map = SocialManager.Instance.FriendsIdMap[SocialPlatform.Facebook];
            foreach( var entry in map )
            {
                if( entry.Value == userId )
                {
                    return entry.Key;
                }
            }

            return null;
        }
    }
}
