/// <summary>
/// String constants for puppet commands, such as the blank and block commands.
/// </summary>
public class PuppetCommands : BaseScriptable
{
	public const string COMMAND_BLANK = "blank";
	public const string COMMAND_BLOCK = "block";
	public const string COMMAND_RESETSTATE = "resetState";
}
