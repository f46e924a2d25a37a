/*
 * Command session that combines three binding styles from its base interfaces with transaction
 * control and command execution.
 */
using System;


internal interface ICommandSession : System.IDisposable, IParameterBinder, IDataBinder, IKeyedBinder
{
	void BeginTransaction();

	void CommitTransaction();

	void RollbackTransaction();

	void ExecuteCommand();
}
