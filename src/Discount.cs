/*
 * A serializable class with no fields, so it saves as an empty object.
 */
using System;

[Serializable]
public class Discount
{
}
