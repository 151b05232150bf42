using System;

/// <summary>
/// Chooses which world position component ChangeChanceAlongAxis blends along.
/// </summary>
[Serializable]
public enum Axis
{
    X,
    Y,
    Z
}
