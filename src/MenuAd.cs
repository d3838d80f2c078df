/*
 * A serializable class without fields, so it saves as an empty object.
 */
using System;

[Serializable]
public class MenuAd
{
}
