/*
 * Input control bits running from 1 to 0x10000 and combined with OR, with 0x4000 left unnamed; for
 * example, NullResponseAccepted | NoZeroResponseAccepted is 0x22.
 */
namespace NordaRia.EditorInput
{
	public enum UserInputControls
	{
		GovernedByOrthoMode = 1,
		NullResponseAccepted = 2,
		DoNotEchoCancelForCtrlC = 4,
		DoNotUpdateLastPoint = 8,
		NoDwgLimitsChecking = 0x10,
		NoZeroResponseAccepted = 0x20,
		NoNegativeResponseAccepted = 0x40,
		Accept3dCoordinates = 0x80,
		AcceptMouseUpAsPoint = 0x100,
		AnyBlankTerminatesInput = 0x200,
		InitialBlankTerminatesInput = 0x400,
		AcceptOtherInputString = 0x800,
		GovernedByUCSDetect = 0x1000,
		NoZDirectionOrtho = 0x2000,
		UseBasePointElevation = 0x8000,
		DisableDirectDistanceInput = 0x10000
	}
}
