/*
 * Two ICommand implementations that forward Execute and CanExecute to delegates given at
 * construction. RelayCommand takes parameterless delegates and ignores the command parameter,
 * while RelayCommandObject passes the parameter through. Both report executable when no predicate
 * is given. Both tie CanExecuteChanged to CommandManager.RequerySuggested so that WPF re-queries
 * CanExecute on its own.
 */
using System;
using System.Windows.Input;

namespace CommonLibrary
{
    public class RelayCommand : ICommand
    {
        readonly Action m_executeCommand;
        readonly Func<bool> m_canExecuteCommand;
        /// <summary>
        /// Chains with a null predicate, so the command is always executable.
        /// </summary>
        public RelayCommand(Action execute)
            : this(execute, null)
        {
        }
        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            // Fails at construction rather than at the first Execute.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            m_executeCommand = execute;
            m_canExecuteCommand = canExecute;
        }

        public bool CanExecute(Object parameter)
        {
            return m_canExecuteCommand == null ? true : m_canExecuteCommand();
        }
        /// <summary>
        /// Subscriptions are forwarded only when a predicate exists. With no predicate, CanExecute
        /// is constantly true, so there is nothing to re-query.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                if (m_canExecuteCommand != null)
                {
                    CommandManager.RequerySuggested += value;
                }
            }
            remove
            {
                if (m_canExecuteCommand != null)
                {
                    CommandManager.RequerySuggested -= value;
                }
            }
        }
        public void Execute(object parameter)
        {
            m_executeCommand();
        }
    }
    public class RelayCommandObject : ICommand
    {
        readonly Action<object> _Execute;
        readonly Func<object, Boolean> _CanExecute;

        /// <summary>
        /// Creates a <see cref="RelayCommandObject"/> that can always execute.
        /// </summary>
        /// <param name="execute">The execution logic.</param>
        /// <exception cref="ArgumentNullException">If the <paramref name="execute"/> is <see langword="null"/>.</exception>
        public RelayCommandObject(Action<object> execute)
            : this(execute, null)
        {
        }
      
        /// <summary>
        /// canExecute may be null, in which case CanExecute returns true for every parameter.
        /// </summary>
        public RelayCommandObject(Action<object> execute, Func<object, Boolean> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute", "Execute cannot be null.");
            }

            _Execute = execute;
            _CanExecute = canExecute;
        }
        #region ICommand Members
        /// <summary>
        /// Unlike RelayCommand, handlers are always forwarded, even when there is no predicate.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }
        public void Execute(Object parameter)
        {
            _Execute(parameter);
        }
        public Boolean CanExecute(Object parameter)
        {
            return _CanExecute == null ? true : _CanExecute(parameter);
        }
        #endregion
    }
}
