using System;

/// <summary>
/// One synthesis result: type, id, count and a float probability.
/// </summary>
public interface ISynthesisResult
{
    ESynthesisMaterialType Type { get; }
    int Id                      { get; }
    int Count                   { get; }
    float Probability           { get; }
}
