namespace AsistWIN;

// Курсор над плитками и кнопками: на Windows — рука; здесь указателя нет, значение только хранится
public static class CursorBehavior
{
    /// <summary>
    /// Elements the XAML does not mark keep the Arrow default.
    /// </summary>
    public static readonly BindableProperty CursorProperty =
        BindableProperty.CreateAttached("Cursor", typeof(CursorIcon), typeof(CursorBehavior), CursorIcon.Arrow);
}

public enum CursorIcon
{
    Arrow,
    Hand
}
