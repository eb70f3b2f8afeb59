/*
 * Wraps an execute delegate and an optional can-execute predicate as a WPF command. A command
 * without a predicate is always executable. CanExecuteChanged hands its handlers to
 * CommandManager.RequerySuggested, so WPF asks CanExecute again on its own triggers.
 */
using System;
using System.Windows.Input;

namespace EVVOZO.Commander {
	public class RelayCmd : ICommand {
		private readonly Predicate<object> m_CanExec;
		private readonly Action<object> m_DoExec;

		public RelayCmd( Action<object> doExec ) : this ( doExec, null ) { }

		public RelayCmd( Action<object> doExec, Predicate<object> canExec ) {
			m_DoExec = doExec ?? throw new ArgumentNullException ( nameof ( doExec ) );
			m_CanExec = canExec;
		}

		public event EventHandler CanExecuteChanged {
			add => CommandManager.RequerySuggested += value;
			remove => CommandManager.RequerySuggested -= value;
		}
		public bool CanExecute( object parameter ) {
			return m_CanExec == null || m_CanExec ( parameter );
		}
		public void Execute( object parameter ) {
			m_DoExec ( parameter );
		}
	}
}
