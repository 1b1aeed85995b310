/*
 * LitJson member metadata, parser conditions, JSON value kinds and the parser token set.
 */
using System;
using System.Reflection;



namespace LitJson
{
    /// <summary>
    /// IsField says whether Info is a field or a property, which need FieldInfo or PropertyInfo
    /// access respectively.
    /// </summary>
    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool       IsField;
        public Type       Type;
    }

    internal enum Condition {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }

    public enum JsonType {
        None,
        Object,
        Array,
        String,
        Int,
        Long,
        Double,
        Boolean
    }

    enum ParserToken {
        /// <summary>
        /// Numbering starts at 65536, one above the largest char value, so token numbers never
        /// overlap char codes; Number is 65537.
        /// </summary>
        None     = 65536,

        // Terminal tokens
        Number,
        True,
        False,
        Null,
        CharSeq,
        Char,

        Text,
        Object,
        ObjectPrime,
        Pair,
        PairRest,
        Array,
        ArrayPrime,
        Value,
        ValueRest,
        String,

        End,

        Epsilon
    };
}
