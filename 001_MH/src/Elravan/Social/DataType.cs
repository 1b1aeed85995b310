/*
 * Keys for social request fields such as title, recipients and callback.
 */
using System;

namespace Elravan.Social
{
    public enum DataType
    {
        Title,
        Message,
        To,
        From,
        ObjectId,
        Type,
        Callback
    }
}
