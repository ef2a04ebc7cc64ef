/*
 * Wraps an execute delegate and an optional can-execute delegate as a WPF ICommand. Each call
 * casts the untyped command parameter to T before passing it on. The non-generic RelayCommand
 * fixes T to Object. CanExecuteChanged fires only when code calls RaiseCanExecuteChanged, so bound
 * controls re-query CanExecute only then.
 */
using System;
using System.Windows.Input;

namespace WpfCommonLib
{
    public class RelayCommand<T> : ICommand
    {
        #region Fields

        protected readonly ExecuteDelegate _dlgtExecute;
        protected readonly CanExecuteDelegate _dlgtCanExecute;

        #endregion // Fields

        #region Constructors

        public RelayCommand(ExecuteDelegate dlgtExecute, CanExecuteDelegate dlgtCanExecute = null)
        {
            _dlgtExecute = dlgtExecute;
            _dlgtCanExecute = dlgtCanExecute;
        }

        /// <summary>
        /// Leaves both delegates null, so CanExecute returns true and a derived class must override
        /// Execute.
        /// </summary>
        protected RelayCommand()
        {
        }

        #endregion // Constructors

        #region ICommand Members

        public virtual bool CanExecute(object parameter = null)
        {
            // With no predicate the command is always enabled.
            return (null == _dlgtCanExecute) || _dlgtCanExecute((T)parameter);
        }

        public event EventHandler CanExecuteChanged;

        public virtual void Execute(object parameter = null)
        {
            _dlgtExecute((T)parameter);
        }
	
        #endregion // ICommand Members

        #region Interface

        public delegate void ExecuteDelegate(T parameter);

        public delegate bool CanExecuteDelegate(T parameter);

        public virtual void RaiseCanExecuteChanged()
        {
            // The event is null while nothing is subscribed, so it is checked before being raised.
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        #endregion

    }

    public class RelayCommand : RelayCommand<Object>
    {
        public RelayCommand(ExecuteDelegate dlgtExecute, CanExecuteDelegate dlgtCanExecute = null) 
            : base(dlgtExecute, dlgtCanExecute)
        {
        }
    }

}
