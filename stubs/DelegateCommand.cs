// Stand-in for Prism 6's Prism.Commands.DelegateCommand and DelegateCommand<T>, which no package
// registry serves here. Holds only the members this project calls, written from its callers.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Prism.Commands
{
    public abstract class DelegateCommandBase : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        protected DelegateCommandBase(Action<object> execute, Func<object, bool> canExecute)
        {
            _execute = execute;
            // A null canExecute counts as always true here, and a null execute fails only when
            // run; Prism's constructors throw ArgumentNullException for either.
            _canExecute = canExecute ?? (o => true);
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Re-queries the command whenever the owner of the named property raises its change.
        /// </summary>
        protected void Observe<T>(Expression<Func<T>> propertyExpression)
        {
            var member = (MemberExpression)propertyExpression.Body;
            var owner = Expression.Lambda<Func<object>>(Expression.Convert(member.Expression, typeof(object))).Compile()();
            ((INotifyPropertyChanged)owner).PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == member.Member.Name) RaiseCanExecuteChanged();
            };
        }
    }

    public class DelegateCommand : DelegateCommandBase
    {
        public DelegateCommand(Action execute, Func<bool> canExecute = null)
            : base(o => execute(), canExecute == null ? (Func<object, bool>)null : o => canExecute())
        {
        }

        public void Execute()
        {
            Execute(null);
        }

        public bool CanExecute()
        {
            return CanExecute(null);
        }

        public DelegateCommand ObservesProperty<T>(Expression<Func<T>> propertyExpression)
        {
            Observe(propertyExpression);
            return this;
        }
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        /// <summary>
        /// Any T is accepted here, whereas Prism's DelegateCommand&lt;T&gt; throws when T is a
        /// non-nullable value type.
        /// </summary>
        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
            : base(o => execute((T)o), canExecute == null ? (Func<object, bool>)null : o => canExecute((T)o))
        {
        }

        public void Execute(T parameter)
        {
            base.Execute(parameter);
        }

        public bool CanExecute(T parameter)
        {
            return base.CanExecute(parameter);
        }
    }
}
