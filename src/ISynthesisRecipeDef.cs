/// <summary>
/// Synthesis recipe: id, duration, name and description. Material inputs and results are each read
/// by index, alongside their own count property.
/// </summary>
public interface ISynthesisRecipeDef
{
    int Id                                                  { get; }
    int Duration                                            { get; }
    string Name                                             { get; }
    string Description                                      { get; }
    int MaterialDataCount                                   { get; }
    ISynthesisMaterialData GetMaterialData(int i_Index);
    int ResultCount                                         { get; }
    ISynthesisResult GetResult(int i_Index);
}
