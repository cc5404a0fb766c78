namespace BrilaRa.Model
{
    /// <summary>
    /// The order is the hierarchy: AddTransformItems drops neighbours whose type sorts before the
    /// parent item's type, and SearchModalLogic finds types by names such as "Business" + "Actor".
    /// </summary>
    public enum ElementTypes
    {
        BusinessUseCase,
        HighLevelUseCase,
        PrimaryUseCase,
        UseCase,
        BusinessActor,
        LogicalActor,
        Component
    }
}
