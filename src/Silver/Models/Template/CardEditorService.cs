namespace Silver.Models.Template
{
    /// <summary>
    /// The card editing service registered for <see cref="ICardEditorService"/>.
    /// </summary>
    public class CardEditorService : ICardEditorService
    {
    }
}
