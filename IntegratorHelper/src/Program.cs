/*
 * A Windows command-line helper that starts or signals the Integrator desktop application and
 * switches system integrations on and off: the TAPI service provider entry, the TAPI make-call
 * handoff, URL handlers for dial, callto, tel and sip, and an HTTPS certificate binding on a port.
 * Main first tries --action/--name/--params through CommandLineParser. When that fails, it either
 * serves a pending TAPI make-call request (no arguments) or reads a comma-separated alternative
 * format. DoAction then dispatches on the upper-cased action. Dial, show and apiaddress start
 * Integrator if needed and send one JSON message over a named pipe for the current session.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CommandLine;
using Microsoft.Win32;
using Newtonsoft.Json;
using Org.BouncyCastle.Crypto;
using SslCertBinding.Net;
using IXRIRIX.Common;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.IO;
using IXRIRIX.Common.Logging;
using IXRIRIX.Common.Platform;
using IXRIRIX.Common.Utils;
using IXRIRIX.Common.Windows;
using IXRIRIX.Common.Windows.Extensions;
using IXRIRIX.Common.Windows.Native;
using IXRIRIX.Common.Windows.Platform;
using IXRIRIX.Common.Windows.Utils;

namespace IntegratorHelper
{
	internal class Program
	{
		private const string AppName = "IntegratorHelper";
		/// <summary>
		/// Prefixes of the alternative command line, matched case-insensitively; DoRunIntegrator
		/// also strips the launch prefix from the parameters.
		/// </summary>
		private const string IntegratorLaunch = "IntegratorLaunch:";
		private const string IntegratorHelper = "IntegratorHelper:";
		/// <summary>
		/// Base of the pipe name; the full name is "Integrator-&lt;session id&gt;", so each Windows
		/// session talks only to its own Integrator.
		/// </summary>
		private const string NamedPipesName = "Integrator";
		/// <summary>
		/// Application id stored with the HTTPS binding; IsSslEnabled recognises this tool's
		/// bindings by it.
		/// </summary>
		private const string SslAppId = "214124cd-d05b-4309-9af9-9caa44b2b74a";

		/// <summary>
		/// Every one of these schemes must point at this executable for IsCallToEnabled to report
		/// true.
		/// </summary>
		private static readonly string[] Protocols = { "dial", "callto", "tel", "sip" };

		/// <summary>
		/// When IntegratorX.exe exists next to this executable, it is both the process looked for
		/// and the one started; otherwise Integrator.exe is used.
		/// </summary>
		private static readonly string IntegratorXExe = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath),
			"IntegratorX.exe");
		private static readonly string IntegratorExe = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath),
			"Integrator.exe");
		/// <summary>
		/// Full provider path chosen by OS bitness; the TAPI checks compare registry entries
		/// against this whole path, not just the file name.
		/// </summary>
		private static readonly string TapiName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath),
			Environment.Is64BitOperatingSystem ? "x64" : "x86", "ucTapiDriver.dll");

		/// <summary>
		/// Per-process files in the temp folder that mirror stdout and stderr; AutoFlush keeps each
		/// line on disk even if the process ends without closing the writers.
		/// </summary>
		private static readonly TextWriter LogOut =
			new StreamWriter(Path.Combine(Path.GetTempPath(),
				string.Format("{0}{1}.out", AppName, Process.GetCurrentProcess().Id))) { AutoFlush = true };

		private static readonly TextWriter LogError = new StreamWriter(Path.Combine(Path.GetTempPath(),
			string.Format("{0}{1}.err", AppName, Process.GetCurrentProcess().Id))) { AutoFlush = true };

		/// <summary>
		/// Path of this assembly, written into registry commands and compared against them; it is
		/// computed once on first use.
		/// </summary>
		private static readonly Lazy<string> ThisExe = new Lazy<string>(() => Assembly.GetExecutingAssembly().Location);

		/// <summary>
		/// Runs before Main, so even the first log line of Main goes to the temp log named after
		/// this process id.
		/// </summary>
		static Program()
		{
			Platform.Initialize(WindowsPlatform.Default);
			Logger.Targets.Add(new FileLoggerTarget(FileName.FromPathString(Path.Combine(Path.GetTempPath(),
				string.Format("{0}{1}.log", AppName, Process.GetCurrentProcess().Id)))));
		}

		/// <summary>
		/// Joins all arguments with no separator, so spaces between arguments vanish. For example,
		/// "IntegratorLaunch:RUN,INTEGRATOR,user=a;tel=1" becomes Action RUN, Name INTEGRATOR and
		/// Parameters "user=a;tel=1". Because only the third comma part becomes Parameters, text
		/// after a further comma is dropped. Without either prefix, the parts are read
		/// positionally.
		/// </summary>
		private static bool ParseAlternativeCommandLineFormat(string[] args, out Options opts)
		{
			var c = string.Join("", args);
			bool isIntegratorLaunch;
			{
				string result;
				isIntegratorLaunch = c.TryStripPrefix(IntegratorLaunch, out result, StringComparison.OrdinalIgnoreCase);

				if (isIntegratorLaunch)
				{
					c = result;
				}
			}

			var parts = c.Split(',');
			if (isIntegratorLaunch)
			{
				Logger.Info("Alternative command line is IntegratorLaunch");

				if (parts.Length < 2)
				{
					opts = null;
					Logger.Error("IntegratorLaunch command line must have at least two parameters");
					return false;
				}

				opts = new Options
				{
					Action = parts[0],
					Name = parts[1],
					Parameters = parts.Optional(2),
				};
				return true;
			}

			// Reached only when the launch prefix was absent; the helper prefix yields the same
			// action,name,params shape.
			string helperResult;
			var isIntegratorHelper = c.TryStripPrefix(IntegratorHelper, out helperResult, StringComparison.OrdinalIgnoreCase);
			if (isIntegratorHelper)
			{
				c = helperResult;
			}
			parts = c.Split(',');
			if (isIntegratorHelper)
			{
				Logger.Info("Alternative command line is IntegratorHelper");

				if (parts.Length < 2)
				{
					opts = null;
					Logger.Error("IntegratorHelper command line must have at least two parameters");
					return false;
				}

				opts = new Options
				{
					Action = parts[0],
					Name = parts[1],
					Parameters = parts.Optional(2),
				};
				return true;
			}

			// Positional fallback: "bob,555,code" gives user=bob, tel=555 and accesscode=code. The
			// first empty field stops the loop, so "bob,,code" keeps only user.
			var fields = new[] { "user", "tel", "accesscode", "apiaddress", "previoususer" };
			var args2 = new NameValueCollection();
			for (var i = 0; i < fields.Length; i++)
			{
				var value = parts.Optional(i);
				if (value.IsNullOrEmpty())
				{
					break;
				}
				args2[fields[i]] = value;
			}
			opts = new Options { Action = "RUN", Name = "INTEGRATOR", Parameters = args2.ToKeyValueString() };
			return true;
		}

		/// <summary>
		/// Returns 0 on success and -1 on any failure.
		/// </summary>
		private static int Main(string[] args)
		{
			var isAdmin = UacUtils.IsUserAdministrator();
			Logger.Info("Hello, "+ (isAdmin ? "Admin" : "User") +". Your command line is: " + Environment.CommandLine);
			// Parsing fails when --action or --name is missing, which includes the no-argument
			// case handled in the error branch.
			return Parser.Default.ParseArguments<Options>(args)
				.MapResult(MainWithOpts, errors =>
				{
					if (!args.Any())
					{
						Logger.Info("No parameters, running TAPI");

						// With no arguments, the helper acts as a TAPI request recipient and dials
						// a queued make-call request, if there is one.
						if (!DoRunTapi())
						{
							return -1;
						}
						return 0;
					}

					Logger.Info("Trying alternative command line params");
					Options opts;
					if (ParseAlternativeCommandLineFormat(args, out opts))
					{
						return MainWithOpts(opts);
					}

					Logger.Error("Bad command line");
					return -1;
				});
		}

		/// <summary>
		/// Every exception from an action ends up here: it is logged, written to stderr and the
		/// .err file, and turned into exit code -1. The goodbye line is logged either way.
		/// </summary>
		private static int MainWithOpts(Options opts)
		{
			try
			{
				DoAction(opts);
			}
			catch (Exception e)
			{
				Logger.Exception(e);
				WriteError(e.ToString());
				return -1;
			}
			finally
			{
				Logger.Info("Bye, bye!");
			}
			return 0;
		}

		private static void WriteError(string line)
		{
			Console.Error.WriteLine(line);
			LogError.WriteLine(line);
		}

		private static void WriteOut(string line)
		{
			Console.Out.WriteLine(line);
			LogOut.WriteLine(line);
		}

		private static void DoAction(Options opts)
		{
			// Only the action is upper-cased here; each handler decides for itself whether Name is
			// case-sensitive.
			var action = opts.Action.ToUpperInvariant();
			switch (action)
			{
				case "RUN":
					DoRun(opts.Name, opts.Parameters);
					break;
				case "ECHO":
					MessageBox.Show(opts.Name, "Echo: " + Environment.CommandLine);
					break;
				case "ENABLE":
					DoEnable(opts.Name, true, opts.Parameters);
					break;
				case "DISABLE":
					DoEnable(opts.Name, false, opts.Parameters);
					break;
				case "PRINT":
					DoPrint(opts.Name, opts.Parameters);
					break;
				case "SELFTEST":
					DoSelfTest();
					break;
				case "INSTALL":
					DoInstall(opts.Parameters);
					break;
				case "DIAL":
					// For DIAL, Parameters carries the number and Name selects how to parse it.
					DoDial(opts.Parameters, opts.Name);
					break;
				case "SHOW":
					DoShow(opts.Name);
					break;
				case "APIADDRESS":
					AddApiAddress(opts.Name);
					break;
				default:
					throw new NotSupportedException(action + "=" + opts.Name);
			}
		}

		/// <summary>
		/// The name comparison is exact, so "integrator" in lower case throws; the alternative
		/// format always supplies the upper-case form.
		/// </summary>
		private static void DoRun(string opts, string p)
		{
			Logger.Info("Do run: " + opts);
			if (opts == "INTEGRATOR")
			{
				DoRunIntegrator(p);
				return;
			}

			throw new NotSupportedException(opts + " is not supported");
		}

		/// <summary>
		/// Parameters are "key=value;key=value" pairs, and user is required. An Integrator already
		/// running in this session is kept if its command line contains the user text. Otherwise it
		/// is killed and awaited before a new one starts with each pair as an argument. For
		/// example, user=bob;tel=12 becomes --user="bob" --tel="12".
		/// </summary>
		private static void DoRunIntegrator(string paramz)
		{
			paramz = paramz.StripPrefix(IntegratorLaunch, StringComparison.OrdinalIgnoreCase);
			var nvc = paramz.ToNameValueCollection("=", ";");
			var user = nvc["user"];
			if (user.IsNullOrEmpty())
			{
				throw new InvalidOperationException("User is not specified");
			}

			var integratorProcesses = GetIntegratorProcesses();
			if (integratorProcesses.Length > 1)
			{
				throw new InvalidOperationException("Multiple Integrators are running");
			}

			var integratorProcess = integratorProcesses.FirstOrDefault();
			if (integratorProcess != null)
			{
				Logger.Info(string.Format("Found the process {0} (pid: {1})", integratorProcess.MainModule?.FileName,
					integratorProcess.Id));
				var cmdLine = integratorProcess.GetCommandLine();
				Logger.Info("Command line: " + cmdLine);
				// A plain substring test on the whole command line of the running process.
				if (cmdLine.Contains(user))
				{
					Logger.Info("Looks like it's already running with good credentials");
					return;
				}
				Logger.Info(string.Format("Killing the process {0}", integratorProcess.Id));
				integratorProcess.Kill();
				Logger.Info(string.Format("Waiting for the process {0} to exit", integratorProcess.Id));
				integratorProcess.WaitForExit();
			}
			// Embedded double quotes are backslash-escaped, so a value a"b is passed as
			// --k="a\"b".
			var a = string.Join(" ", nvc.AllKeys.Select(s => "--" + s + "=\"" + (nvc[s] ?? "").Replace("\"", "\\\"") + "\""));
			// The running check is skipped, since any matching process was killed just above.
			StartIntegrator(false, a);
		}

		private static void DoShow(string name)
		{
			Logger.Info("Do show: " + name);
			SendRpcCommand("show", name);
		}

		private static void AddApiAddress(string name)
		{
			Logger.Info("Add API address: " + name);
			SendRpcCommand("apiaddress", name);
		}

		/// <summary>
		/// For the LYNC name, the number must look like "&lt;tel:12345&gt;" and only the tel scheme
		/// is accepted. Any other name passes the text on unchanged, so a URL from the registered
		/// handlers arrives with its scheme, for example "tel:12345".
		/// </summary>
		private static void DoDial(string number, string name = null)
		{
			Logger.Info("Do dialing: " + number + " (name: " + name + ")");
			if (name == "LYNC")
			{
				string protocol;
				string result;
				ParseLyncNumber(number, out protocol, out result);
				if (protocol != "tel")
				{
					throw new NotSupportedException("Protocol " + protocol + " is not yet supported");
				}
				number = result;
			}
			SendRpcCommand("dial", number);
		}

		/// <summary>
		/// Only the text captured by the callback is used; the string returned by
		/// ExtractBetweenAndReplace is ignored. Splitting on ':' must give exactly two parts, so
		/// "&lt;tel:12345&gt;" yields protocol "tel" and result "12345", while "&lt;sip:a:b&gt;"
		/// throws.
		/// </summary>
		private static void ParseLyncNumber(string number, out string protocol, out string result)
		{
			if (!number.IsInBrackets("<", ">"))
			{
				throw new InvalidOperationException("Invalid numer format (should be in <...>)");
			}

			string numberWithoutBrackets = "";
			number.ExtractBetweenAndReplace("<", ">",
				s =>
				{
					numberWithoutBrackets = s;
					return string.Empty;
				});
			if (numberWithoutBrackets.IsNullOrEmpty())
			{
				throw new InvalidOperationException("Number not found: " + number);
			}

			var parts = numberWithoutBrackets.Split(':');
			if (parts.Length != 2)
			{
				throw new InvalidOperationException("Number doesn't have a colon: " + number);
			}

			protocol = parts[0];
			result = parts[1];
		}

		/// <summary>
		/// Matches program names without extension, case-insensitively, and only in this session,
		/// so Integrators of other logged-on users are not counted.
		/// </summary>
		private static Process[] GetIntegratorProcesses()
		{
			var currentSessionId = Process.GetCurrentProcess().SessionId;
			var exe = File.Exists(IntegratorXExe) ? IntegratorXExe : IntegratorExe;
			var name = Path.GetFileNameWithoutExtension(exe);
			return Process.GetProcesses().Where(w => { try { return w.GetProgramName().Equals(name, StringComparison.OrdinalIgnoreCase) && w.SessionId == currentSessionId; } catch (InvalidOperationException) { return false; } }).ToArray(); // Mono: a process that exits meanwhile throws
		}

		private static bool IsIntegratorRunning()
		{
			return GetIntegratorProcesses().Any();
		}

		/// <summary>
		/// Returns false only when checkIsRunning is set and an Integrator is already running; true
		/// means a new process was launched.
		/// </summary>
		private static bool StartIntegrator(bool checkIsRunning, string arguments = null)
		{
			Logger.Info("Starting Integrator (args: " + arguments + ")");
			if (checkIsRunning && IsIntegratorRunning())
			{
				return false;
			}

			Process.Start(File.Exists(IntegratorXExe) ? IntegratorXExe : IntegratorExe, arguments);

			return true;
		}

		/// <summary>
		/// If Integrator was already running, a single attempt is made. If it was just started, up
		/// to five attempts are made, each with a 3-second connect timeout and a 1-second pause
		/// after a failure, giving the new process time to open its pipe. Failures are logged, and
		/// the caller is not told about them.
		/// </summary>
		private static void SendRpcCommand(string command, string args, int attempts = 5, int timeout = 3000, int sleepOnFailure = 1000)
		{
			if (!StartIntegrator(true))
			{
				attempts = 1;
			}
			for (var i = 0; i < attempts; i++)
			{
				Logger.Info(string.Format("Sending RPC command: {0}, args: {1}: {2} (attempt: {3} out of {4}",
					command, args, args, i + 1, attempts));
				try
				{
					using (var client = new NamedPipeClientStream(".",
						string.Format("{0}-{1}", NamedPipesName, Process.GetCurrentProcess().SessionId),
						PipeDirection.Out,
						PipeOptions.Asynchronous))
					{
						client.Connect(timeout);

						// The message is one UTF-8 JSON object with "command" and "args" keys,
						// written once with no length prefix and no reply read.
						var cmd = (new Dictionary<string, string>
							{
								{"command", command},
							})
							.AddInline("args", args);

						var buffer = Encoding.UTF8.GetBytes(cmd.SerializeToJson(Formatting.None));
						client.Write(buffer, 0, buffer.Length);
						if (Environment.OSVersion.Platform == PlatformID.Win32NT) client.WaitForPipeDrain(); // not on Mono
					}
					// The first successful write ends the retries.
					break;
				}
				catch (Exception e)
				{
					Logger.Exception(e);
					Thread.Sleep(sleepOnFailure);
				}
			}
		}

		/// <summary>
		/// Starts the program named by the "file" parameter. A failure is shown in a message box
		/// instead of being thrown, so the exit code stays 0.
		/// </summary>
		private static void DoInstall(string parameters)
		{
			var args = parameters.ToNameValueCollection("=", ";");
			try
			{
				Process.Start(args["file"]);
			}
			catch (Exception e)
			{
				MessageBox.Show(null, e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Flips the TAPI driver, the TAPI handler and the URL handlers to their opposite state,
		/// printing each one, and then writes back the states read at the start. The driver step
		/// writes under HKEY_LOCAL_MACHINE.
		/// </summary>
		private static void DoSelfTest()
		{
			var tapi = IsTapiEnabled();
			PrintTapiDriver();
			var tapiHandler = IsTapiHandlerEnabled();
			PrintTapiHandler();
			var callto = IsCallToEnabled();
			PrintCallTo();

			Console.WriteLine("\tChanging values:");
			EnableTapiDriver(!tapi, "");
			PrintTapiDriver();
			EnableTapiHandler(!tapiHandler);
			PrintTapiHandler();
			EnableCallTo(!callto);
			PrintCallTo();

			Console.WriteLine("\tRestoring values:");
			EnableTapiDriver(tapi, "");
			PrintTapiDriver();
			EnableTapiHandler(tapiHandler);
			PrintTapiHandler();
			EnableCallTo(callto);
			PrintCallTo();
		}

		private static bool DoRunTapi()
		{
			uint hLineApp;
			uint dwNumDevs;
			// Stub is the required callback; no line messages are handled.
			var funcline0 = Tapi32.lineInitialize(out hLineApp, 0, Stub, AppName, out dwNumDevs);
			if (funcline0 != 0)
			{
				return false;
			}
			var funclineRR = Tapi32.lineRegisterRequestRecipient(hLineApp, 0, 1, 1);
			if (funclineRR == 0)
			{
				const uint lineRequestMode_MakeCall = 1;
				const int lineErr_NoRequest = -2147483579;
				var sb = new StringBuilder(1002);
				// Any result other than "no request" is treated as a request, and the buffer text
				// is dialled.
				var funclineGR = Tapi32.lineGetRequest(hLineApp, lineRequestMode_MakeCall, sb);
				if (funclineGR != lineErr_NoRequest)
				{
					DoDial(sb.ToString());
					return true;
				}
			}
			Tapi32.lineShutdown(hLineApp);
			return false;
		}

		/// <summary>
		/// The name is matched case-insensitively. Each case prints "NAME=True" or "NAME=False" to
		/// stdout and the .out file; SSL reads port=&lt;n&gt; from the parameters.
		/// </summary>
		private static void DoPrint(string name, string parameters)
		{
			name = name.ToUpperInvariant();
			switch (name)
			{
				case "SSL":
					PrintSsl(parameters);
					break;
				case "TAPIDRIVER":
					PrintTapiDriver();
					break;
				case "TAPIHANDLER":
					PrintTapiHandler();
					break;
				case "CALLTO":
					PrintCallTo();
					break;
				default:
					throw new NotSupportedException("'" + name + "' is not supported");
			}
		}

		private static void PrintCallTo()
		{
			var enabled = IsCallToEnabled();
			Logger.Info(string.Format("CallTo is enabled: {0}", enabled));
			WriteOut(string.Format("{0}={1}", "CALLTO", enabled));
		}

		private static void PrintTapiHandler()
		{
			var enabled = IsTapiHandlerEnabled();
			Logger.Info(string.Format("TAPI handler is enabled: {0}", enabled));
			WriteOut(string.Format("{0}={1}", "TAPIHANDLER", enabled));
		}

		private static void PrintTapiDriver()
		{
			var enabled = IsTapiEnabled();
			Logger.Info(string.Format("TAPI driver is enabled: {0}", enabled));
			WriteOut(string.Format("{0}={1}", "TAPIDRIVER", enabled));
		}

		/// <summary>
		/// True when the per-user make-call handoff names this executable's file name (not its full
		/// path), compared without case; a missing key counts as disabled.
		/// </summary>
		private static bool IsTapiHandlerEnabled()
		{
			var key = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64).OpenSubKey(
				@"Software\Microsoft\Windows\CurrentVersion\Telephony\HandoffPriorities");
			if (key == null)
			{
				return false;
			}
			try
			{
				var result = key.GetValue("RequestMakeCall", "").ToString().Equals(Path.GetFileName(ThisExe.Value), StringComparison.InvariantCultureIgnoreCase);
				return result;
			}
			finally
			{
				key.Close();
			}
		}

		/// <summary>
		/// Providers are stored as NumProviders plus ProviderFileName0 through
		/// ProviderFileName{n-1} in the 64-bit view; the first entry equal to the full TapiName
		/// path means enabled.
		/// </summary>
		private static bool IsTapiEnabled()
		{
			var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(
				@"SOFTWARE\Microsoft\Windows\CurrentVersion\Telephony\Providers");
			if (key == null)
			{
				return false;
			}
			try
			{
				var count = Convert.ToInt32(key.GetValue("NumProviders", 0));
				for (var index = 0; index <= count - 1; index++)
				{
					var providerFileName = Convert.ToString(key.GetValue("ProviderFileName" + index, ""));
					if (TapiName.Equals(providerFileName, StringComparison.InvariantCultureIgnoreCase))
					{
						return true;
					}
				}
			}
			finally
			{
				key.Close();
			}
			return false;
		}

		/// <summary>
		/// Each scheme's open command must contain this executable's full path; the first missing
		/// key or mismatch returns false.
		/// </summary>
		private static bool IsCallToEnabled()
		{
			foreach (var protocol in Protocols)
			{
				var result = Registry.ClassesRoot.OpenSubKey(protocol + "\\shell\\open\\command", false);
				if (result == null)
				{
					return false;
				}
				if (!Convert.ToString(result.GetValue(string.Empty)).Contains(ThisExe.Value))
				{
					return false;
				}
			}
			return true;
		}

		private static void EnableCallTo(bool enable)
		{
			// The shell replaces %1 with the clicked URL, so a click runs this tool with the DIAL
			// action and the full URL as the number.
			var exe = string.Format("\"{0}\" --action=DIAL --name=CALLTO --params=\"%1\"", ThisExe.Value);

			foreach (var protocol in Protocols)
			{
				if (enable)
				{
					var key = Registry.ClassesRoot.CreateSubKey(protocol + "\\shell\\open\\command", true);
					key.SetValue(string.Empty, exe);
					key.Close();

					// Marks the scheme key as a URL protocol and makes open its default verb; the
					// command key created above guarantees the key exists.
					var protKey = Registry.ClassesRoot.OpenSubKey(protocol ?? "", true);
					protKey?.SetValue(string.Empty, "URL:" + protocol.ToUpper() + " Protocol");
					protKey?.SetValue("URL Protocol", string.Empty);
					protKey?.Close();
					var shellKey = Registry.ClassesRoot.OpenSubKey(protocol + "\\shell", true);
					shellKey?.SetValue(string.Empty, "open");
					shellKey?.Close();
				}
				else
				{
					var result = Registry.ClassesRoot.OpenSubKey(protocol + "\\shell\\open\\command");
					if (result != null)
					{
						try
						{
							// Only a scheme whose command mentions this tool's name is deleted, so
							// handlers of other programs stay in place. The whole scheme tree is
							// removed, not just the command.
							if (Convert.ToString(result.GetValue(string.Empty))
								.Contains(AppName, StringComparison.OrdinalIgnoreCase))
							{
								Registry.ClassesRoot.DeleteSubKeyTree(protocol ?? "", false);
							}
						}
						finally
						{
							result.Close();
						}
					}
				}
			}
		}

		/// <summary>
		/// Enabling appends this provider at index NumProviders with ProviderId 0, unless it is
		/// already listed. Disabling shifts later entries down by one. For example, with three
		/// entries and ours at index 1: entry 2 moves to 1, index 2 gets defaults, and then index 2
		/// is deleted and NumProviders becomes 2. Throws when the Providers key is missing.
		/// </summary>
		private static void EnableTapiDriver(bool enable, string parameters)
		{
			var args = parameters.ToNameValueCollection("=", ";");
			var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(
				@"SOFTWARE\Microsoft\Windows\CurrentVersion\Telephony\Providers", true);
			if (key == null)
			{
				throw new Exception("Key doesn't exist");
			}
			try
			{
				// The direct cast requires NumProviders to be a DWORD.
				var count = (int)key.GetValue("NumProviders", 0);

				var isFound = false;
				for (var index = 0; index < count; index++)
				{
					var providerFileName = (string)key.GetValue(string.Format("ProviderFileName{0}", index), "");

					if (providerFileName.Equals(TapiName, StringComparison.InvariantCultureIgnoreCase))
					{
						// If application is being enabled and our driver is already present then
						// no need to go any further.
						if (enable)
						{
							isFound = true;
							break;
						}

						// Application is being disabled, remove the TapiDriver entry from registry.
						for (var i = index; i < count; i++)
						{
							key.SetValue(string.Format("ProviderFileName{0}", i),
								key.GetValue(string.Format("ProviderFileName{0}", i + 1), ""),
								RegistryValueKind.String);
							key.SetValue(string.Format("ProviderId{0}", i),
								key.GetValue(string.Format("ProviderId{0}", i + 1), 0),
								RegistryValueKind.DWord);
						}

						key.SetValue("NumProviders", count - 1);

						key.DeleteValue(string.Format("ProviderFileName{0}", count - 1));
						key.DeleteValue(string.Format("ProviderId{0}", count - 1));
						break;
					}
				}
				if (enable && !isFound)
				{
					key.SetValue("NumProviders", count + 1);
					key.SetValue(string.Format("ProviderFileName{0}", count), TapiName, RegistryValueKind.String);
					key.SetValue(string.Format("ProviderId{0}", count), 0, RegistryValueKind.DWord);
				}

				// Runs on both enable and disable; when no name parameter is given, it writes an
				// empty string.
				Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\UC", "DisplayName", args["name"] ?? "");
			}
			finally
			{
				key.Close();
			}
		}

		/// <summary>
		/// Callback for lineInitialize; all line messages are ignored.
		/// </summary>
		static void Stub(short hDevice, short dwMessage, short dwInstance, short dwParam1, short dwParam2, short dwParam3)
		{
			return;
		}

		/// <summary>
		/// App Paths\Dialer.exe is pointed at this executable first, whatever the request.
		/// Disabling hands make-call requests back to Dialer.exe. Enabling registers this process
		/// as a TAPI request recipient and only then writes its own App Paths entry and handoff
		/// value. A failure in the TAPI calls skips those two writes and is not reported to the
		/// caller.
		/// </summary>
		private static void EnableTapiHandler(bool enable)
		{
			Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Dialer.exe", "",
				ThisExe.Value);

			if (!enable)
			{
				Registry.SetValue(
					@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Telephony\HandoffPriorities",
					"RequestMakeCall", "Dialer.exe");
			}

			try
			{
				if (enable)
				{
					uint hLineApp;
					uint dwNumDevs;
					var funcline0 = Tapi32.lineInitialize(out hLineApp, 0, Stub, AppName, out dwNumDevs);
					if (funcline0 != 0)
					{
						throw new Exception("There is problem (un)registering the Dialer.");
					}
					var funclineRR = Tapi32.lineRegisterRequestRecipient(hLineApp, 0, 1, 1);
					if (funclineRR != 0)
					{
						throw new Exception("Could not (un)register Dialer");
					}

					Tapi32.lineShutdown(hLineApp);
					Registry.SetValue(
						@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\" + Path.GetFileName(ThisExe.Value), "",
						ThisExe.Value);
					Registry.SetValue(
						@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Telephony\HandoffPriorities",
						"RequestMakeCall", Path.GetFileName(ThisExe.Value));
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// The name is matched case-insensitively; only SSL and TAPIDRIVER read the parameters.
		/// </summary>
		private static void DoEnable(string name, bool enable, string parameters = null)
		{
			name = name.ToUpperInvariant();
			switch (name)
			{
				case "SSL":
					EnableSsl(enable, parameters);
					break;
				case "TAPIDRIVER":
					EnableTapiDriver(enable, parameters);
					break;
				case "TAPIHANDLER":
					EnableTapiHandler(enable);
					break;
				case "CALLTO":
					EnableCallTo(enable);
					break;
				default:
					throw new NotSupportedException("'" + name + "' is not supported");
			}
		}

		private static bool IsSslEnabled(int port)
		{
			Logger.Trace(string.Format("{0}={1}", "port", port));
			var cc = new CertificateBindingConfiguration();
			var endPoint = new IPEndPoint(IPAddress.Parse("0.0.0.0"), port);
			var targetGuid = Guid.Parse(SslAppId);
			var bindings = cc.Query(endPoint);
			Logger.Debug(string.Format("Netsh query returned {0} results", bindings.Length));
			return bindings.Any(a => a.AppId == targetGuid);
		}

		/// <summary>
		/// Removes the binding on the port, ignoring any error, and then the certificates this tool
		/// created for that port: the CA from the machine Root store and the server certificate
		/// from the machine My store.
		/// </summary>
		private static void UnbindSsl(int port)
		{
			var cc = new CertificateBindingConfiguration();
			var endPoint = new IPEndPoint(IPAddress.Parse("0.0.0.0"), port);

			try
			{
				cc.Delete(endPoint);
			}
			catch
			{
			}

			var storeInfo = new[]
			{
				Tuple.Create(StoreName.Root, StoreLocation.LocalMachine, string.Format("{0}-{1}", "IntegratorCA", port)),
				Tuple.Create(StoreName.My, StoreLocation.LocalMachine, string.Format("{0}-{1}", "IntegratorApi", port)),
			};
			foreach (var info in storeInfo)
			{
				foreach (var certificate in CertificateUtils.FindCertificates(info.Item1, info.Item2, info.Item3))
				{
					CertificateUtils.RemoveCertificate(certificate, info.Item1, info.Item2);
					certificate.Dispose();
				}
			}
		}

		private static void BindSsl(string[] hostnames, int port)
		{
			var cc = new CertificateBindingConfiguration();

			AsymmetricKeyParameter caKey;
			var caCert = CertificateUtils.GenerateCaCertificate(string.Format("CN={0}-{1}", "IntegratorCA", port),
				out caKey);
			CertificateUtils.AddCertificate(caCert, StoreName.Root, StoreLocation.LocalMachine);

			var caStoredCert = new X509Certificate2(CertificateUtils.GenerateSelfSignedCertificate(hostnames,
				string.Format("CN={0}-{1}", "IntegratorApi", port),
				string.Format("CN={0}-{1}", "IntegratorCA", port), DateTime.UtcNow,
				DateTime.UtcNow.AddYears(5), 2048, "SHA256WithRSA", caKey).Export(X509ContentType.Pfx), (string)null,
				X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable |
				X509KeyStorageFlags.PersistKeySet);
			CertificateUtils.AddCertificate(caStoredCert, StoreName.My, StoreLocation.LocalMachine);

			var thumbprint = caStoredCert.Thumbprint;
			var targetGuid = Guid.Parse(SslAppId);
			var endPoint = new IPEndPoint(IPAddress.Parse("0.0.0.0"), port);

			cc.Bind(new CertificateBinding(thumbprint, StoreName.My, endPoint, targetGuid, null));
		}

		private static void EnableSsl(bool enable, string[] hostNames, int port)
		{
			Logger.Trace(string.Format("{0}={1},{2}={3}", "enable", enable, "port", port));

			// Unbinding first means enabling twice replaces the certificates instead of adding a
			// second set.
			UnbindSsl(port);
			if (enable)
			{
				BindSsl(hostNames, port);
			}
		}

		private static void PrintSsl(string parameters)
		{
			Logger.Trace("parameters=" + parameters);

			// A parameter string such as "port=8443" gives port 8443 for the status check.
			var args = parameters.ToNameValueCollection("=", ";");
			var port = Convert.ToInt32(args["port"]);

			var isEnabled = IsSslEnabled(port);
			Logger.Info(string.Format("Ssl for port {0} is {1}", port, isEnabled ? "enabled" : "disabled"));
			WriteOut(string.Format("{0}={1}", "SSL", isEnabled));
		}

		/// <summary>
		/// Reads "port=&lt;n&gt;;host=a,b". Host names are split on commas with empty entries
		/// dropped; with none, a fixed pair of local names is used.
		/// </summary>
		private static void EnableSsl(bool enable, string parameters)
		{
			Logger.Trace(string.Format("{0}={1},{2}={3}", "enable", enable, "parameters", parameters));

			var args = parameters.ToNameValueCollection("=", ";");
			var port = Convert.ToInt32(args["port"]);
			var hostNames = args["host"].ToSafeString().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			if (!hostNames.Any())
			{
				hostNames = new[] { "localhost", "localhost.galnotec.net" };
			}

			EnableSsl(enable, hostNames, port);
		}

		/// <summary>
		/// Command-line options. Action and name are required, so leaving either out sends Main to
		/// its fallback paths.
		/// </summary>
		public class Options
		{
			[Option("action", Required = true, HelpText = "Action to perform")]
			public string Action { get; set; }

			[Option("name", Required = true, HelpText = "Object name")]
			public string Name { get; set; }

			[Option("params", Required = false, HelpText = "Extra parameters")]
			public string Parameters { get; set; }
		}
	}
}
