/*
 * A serializable class with no fields and so no data to save.
 */
using System;

[Serializable]
public class MiniMoreGames
{
}
