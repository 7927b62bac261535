/*
 * Registers itself as a named-pipe message handler when loaded. It decodes each received message
 * as UTF-8 JSON into a command and forwards dial, show and apiaddress commands to the add-in host.
 * Load and Unload build the pipe name the same way, from the fixed prefix and the current
 * process's session id, so the handler that is added is the one that is removed.
 */
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using IXRIRIX.AddinHost;
using IXRIRIX.Common.Addin;
using IXRIRIX.Common.Analytics;
using IXRIRIX.Common.Extensibility.Pipes;
using IXRIRIX.Common.Extensions;

namespace Addin.Rpc
{
	[AddinDescription(AddinId, Description = AddinDescription)]
	public class RpcAddin : AddinBase, IPipesMessageHandler
	{
		#region consts

		private const string AddinId = "RpcAddin";
		private const string AddinDescription = "Named pipes";
		private const string NamedPipesName = "Integrator";
		#endregion
		#region fields

		private readonly IAddinHost           _addinHost;
		private readonly INamedPipesExtensibility _namedPipesExtensibility;

		#endregion
		#region ctor

		public RpcAddin(IAddinHost addinHost
		                , INamedPipesExtensibility namedPipesExtensibility) : base(AddinId, AddinDescription)
		{
			_addinHost = addinHost;
			_namedPipesExtensibility = namedPipesExtensibility;
		}
		#endregion
		#region public

		public override Task Load(string cfg)
		{
			Analyst.Current.TrackEvent($"Addin.Rpc");
			// In session 1 the pipe name is Integrator-1.
			return _namedPipesExtensibility.AddHandler($"{NamedPipesName}-{Process.GetCurrentProcess().SessionId}",
			                                       this);
		}
		#endregion
		#region private

		private Task ProcessCommand(RpcCommandDto cmd)
		{
			// Lower-casing makes the match case-insensitive; any other command falls through to a
			// completed task.
			switch (cmd.Command.ToLower())
			{
					case "dial":
					{
						var phone = cmd.Args;
						if (phone.Contains(":")) phone = phone.SplitRight(":");
						// Slashes are stripped, so 12/34 is dialed as 1234.
						phone = phone.Replace("/", "");
						return _addinHost.MakeCall(phone);
					}

					case "show":
					{
						return _addinHost.ShowView(cmd.Args);
					}
					case "apiaddress":
					{
						return _addinHost.RegisterApiAddress(cmd.Args);
					}
			}
			return Task.CompletedTask;
		}
		#endregion

		public override Task Unload()
		{
			return _namedPipesExtensibility.RemoveHandler($"{NamedPipesName}-{Process.GetCurrentProcess().SessionId}");
		}

		public async Task<byte[]> HandleMessage(byte[] received)
		{
			if (Encoding.UTF8.GetString(received).TryDeserializeJson(out RpcCommandDto command))
			{
				await ProcessCommand(command);
			}
			// Messages that fail to parse are ignored, and no reply bytes are returned either way.
			return null;
		}
	}
}
