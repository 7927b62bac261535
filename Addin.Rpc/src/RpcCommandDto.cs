/*
 * Shape of one pipe message: a command name and one string argument.
 */
using Newtonsoft.Json;

namespace Addin.Rpc
{
	public class RpcCommandDto
	{
		[JsonProperty("command")]
		public string Command { get; set; }
		[JsonProperty("args")]
		public string Args { get; set; }
	}
}
