namespace Silver.Models.Template
{
    /// <summary>
    /// Editing service of the cards, injected by the card dropdown.
    /// </summary>
    public interface ICardEditorService
    {
    }
}
