/*
 * Dialog view model that adds nothing of its own, handing the repository, converter and command
 * proxy unchanged to ViewModelBase.
 */
using ZalroRix.InkassoApp.Commands;
using ZalroRix.InkassoApp.ViewModels;
using ZalroRix.InkassoDatabase.Interfaces;
using ZalroRix.InkassoDatabase.Interfaces.Sqlite;

namespace ZalroRix.InkassoApp.Dialogs
{
    public class LsvOrderDialogModel : ViewModelBase
    {
        public LsvOrderDialogModel(IInkassoSqliteDbRepository repo, IObjectConverter converter, ICommandProxy commandProxy) : base(repo, converter, commandProxy)
        {

        }
    }
}
