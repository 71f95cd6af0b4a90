using System.Windows;
using System.Windows.Interop;

internal sealed partial class ContactsServiceProvider
{
    #region Constructor

    /// <summary>
    /// Private, so no code outside this class can create an instance.
    /// </summary>
    private ContactsServiceProvider()
    {
    }

    #endregion
}
