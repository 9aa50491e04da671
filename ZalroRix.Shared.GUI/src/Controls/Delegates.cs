using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.GUI.Controls
{
    /// <summary>Selection of a list panel changed; count = rows now selected.</summary>
    public delegate void ListSelChangeHandler(int count);

    /// <summary>A row of a list panel is to be edited.</summary>
    public delegate void ListEditItemHandler(object rowObject);

    /// <summary>A new row is to be added to a list panel.</summary>
    public delegate void ListNewItemHandler();

    /// <summary>Rows of a list panel were deleted.</summary>
    public delegate void ListDeletedHandler();

    /// <summary>The owner is to show the changed settings again.</summary>
    public delegate void RefreshParentHandler();
}

namespace ZalroRix.Shared.GUI.Controls.ComboBoxes
{
    /// <summary>Another debit account (null: none) was chosen.</summary>
    public delegate void AccountSelectionChangedHandler(Account account);

    /// <summary>The "new account" row was chosen; returns the number of the account created, or empty.</summary>
    public delegate string EventNewAccount();

    /// <summary>Another currency (its code) was chosen.</summary>
    public delegate void EventCurrencySelectionChanged(string currency);

    /// <summary>Another category was chosen.</summary>
    public delegate void SelectedCategoryChangedHandler(VWCategory category);
}

namespace ZalroRix.Shared.GUI.Forms
{
    /// <summary>A backup ended; succeeded = it was written.</summary>
    public delegate void SaveCompletedHandler(bool succeeded);
}
