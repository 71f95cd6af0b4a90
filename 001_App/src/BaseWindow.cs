/// <summary>
/// The dialog base under the name ItemEditWindow and TransactionDetailWindow use.
/// </summary>
public class BaseWindow : App.DialogWindowBase {
}
