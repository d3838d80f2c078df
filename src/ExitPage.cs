/*
 * A serializable class without fields; it holds no data to save.
 */
using System;

[Serializable]
public class ExitPage
{
}
