/*
 * Numeric tags starting at 1 that tell arrays, classes and the kinds of value apart.
 */
using UnityEngine;
using System;

namespace SimpleJSON
{
    public enum JSONBinaryTag
    {
        Array = 1,
        Class = 2,
        Value = 3,
        IntValue = 4,
        DoubleValue = 5,
        BoolValue = 6,
        FloatValue = 7,
    }
}
