/*
 * What the launch screen does once the server settings are in.
 */
public enum LOAD_RESPONSE
{
	_loading,
	proceedNormal,
	showUpdateNotes,
	showUpdateRequirement,
	waitingForInput
}
