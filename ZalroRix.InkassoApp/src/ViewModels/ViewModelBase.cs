/*
 * Abstract base for view models that holds the repository, object converter and command proxy
 * passed to its constructor. Disposing it disposes only the repository.
 */
using ZalroRix.InkassoApp.Commands;
using ZalroRix.InkassoApp.ViewModelDtos;
using ZalroRix.InkassoDatabase.Interfaces;
using ZalroRix.InkassoDatabase.Interfaces.Sqlite;
using System;

namespace ZalroRix.InkassoApp.ViewModels
{
    public abstract class ViewModelBase : ViewModelDtoBase, IDisposable
    {
        public ViewModelBase(IInkassoSqliteDbRepository repo, IObjectConverter converter, ICommandProxy commandProxy)
        {
            Repo = repo;
            Converter = converter;
            CommandProxy = commandProxy;
        }

        protected IInkassoSqliteDbRepository Repo { get; private set; }
        protected IObjectConverter Converter { get; private set; }
        protected ICommandProxy CommandProxy { get; private set; }

        public void Dispose()
        {
            // The converter and command proxy are not disposed here, and a null repository is
            // skipped.
            Repo?.Dispose();
        }
    }
}
