// Replaces the Mirage server's SignalR hub (/octi), the Open CTI side that Addins.Mirage.Server (001) bridges
// the Mirage add-in's pipes to. Written from 001's calls and 017's pipe protocol only.
// Start: dotnet bin/Debug/MirageHub.dll --urls https://localhost:5080 --Participants:alice=token1 [...]
//   --Kestrel:Certificates:Default:Path=hub.crt --Kestrel:Certificates:Default:KeyPath=hub.key (made by cert.sh; the
// add-in reaches the hub over https only). Prints "Listening on <url>" once bound. Call control: POST /participants/{p}/dial?number=N,
// POST /participants/{p}/{answer|hold|unhold|hangup}/{callId}; state: GET /state.
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.SignalR;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.Services.AddSignalR();
builder.Services.AddSingleton(new MirageState(builder.Configuration.GetSection("Participants").GetChildren()
    .ToDictionary(c => c.Key, c => c.Value, StringComparer.OrdinalIgnoreCase)));
var app = builder.Build();
app.MapHub<OctiHub>("/octi");

app.MapGet("/state", (MirageState s) => Results.Json(new {
    Connected = s.Connected.Keys.OrderBy(k => k).ToArray(),
    Events = s.Events.ToArray(),
    Disconnected = s.Disconnected.ToArray(),
    Calls = s.Calls,
    CallIds = s.CallIds
}));

// Open CTI's click-to-dial: the server names the new call, the add-in dials and later links its
// connection to that name with SetCallId.
app.MapPost("/participants/{participant}/dial", async (string participant, string number, MirageState s, IHubContext<OctiHub> hub) => {
    if (!s.Connected.TryGetValue(participant, out var connectionId))
        return Results.NotFound();
    string newCallId = "octi-" + Interlocked.Increment(ref s.LastCallNumber);
    await hub.Clients.Client(connectionId).SendAsync("dial", JsonSerializer.Serialize(new { Number = number, NewCallId = newCallId }));
    return Results.Ok(newCallId);
});

// Call control on a call the participant told of; an id the server gave with dial is turned into the
// add-in's connection id once SetCallId linked them.
app.MapPost("/participants/{participant}/{command:regex(^(answer|hold|unhold|hangup)$)}/{callId}",
    async (string participant, string command, string callId, MirageState s, IHubContext<OctiHub> hub) => {
    if (!s.Connected.TryGetValue(participant, out var connectionId))
        return Results.NotFound();
    string id = s.CallIds.TryGetValue(callId, out var linked) ? linked : callId;
    if (!s.Calls.ContainsKey(id))
        return Results.NotFound();
    await hub.Clients.Client(connectionId).SendAsync(command, id);
    return Results.Ok(id);
});

await app.StartAsync();
Console.WriteLine("Listening on " + string.Join(" ", app.Urls));
await app.WaitForShutdownAsync();

class MirageState(Dictionary<string, string> tokens)
{
    public readonly Dictionary<string, string> Tokens = tokens;
    /// <summary>Participant → SignalR connection id.</summary>
    public readonly ConcurrentDictionary<string, string> Connected = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>Every InformEvent received, in order, with its participant.</summary>
    public readonly ConcurrentQueue<object> Events = new();
    /// <summary>Every participant that said Disconnect, in order.</summary>
    public readonly ConcurrentQueue<string> Disconnected = new();
    /// <summary>CallId → last Action told.</summary>
    public readonly ConcurrentDictionary<string, string> Calls = new();
    /// <summary>Id given with dial → the add-in's call id.</summary>
    public readonly ConcurrentDictionary<string, string> CallIds = new();
    public int LastCallNumber;

    public string ParticipantOf(string connectionId) => Connected.FirstOrDefault(p => p.Value == connectionId).Key;
}

class OctiHub(MirageState state) : Hub
{
    // rfs codes as the add-in reads them: multiples of 100 succeed, 1xx answer Connect, 3xx Disconnect.
    public async Task Connect(string participant, string token)
    {
        if (state.Tokens.TryGetValue(participant ?? "", out var known) && known == token)
        {
            state.Connected[participant] = Context.ConnectionId;
            await Clients.Caller.SendAsync("rfs", 100, "Connected");
        }
        else
            await Clients.Caller.SendAsync("rfs", 101, "Unknown participant or token");
    }

    public async Task Disconnect(string participant)
    {
        if (participant != null && state.Connected.TryGetValue(participant, out var id) && id == Context.ConnectionId)
        {
            state.Connected.TryRemove(participant, out _);
            state.Disconnected.Enqueue(participant);
            await Clients.Caller.SendAsync("rfs", 300, "Disconnected");
        }
        else
            await Clients.Caller.SendAsync("rfs", 301, "Not connected");
    }

    public void InformEvent(string json)
    {
        var participant = state.ParticipantOf(Context.ConnectionId) ?? throw new HubException("Not connected");
        var e = JsonNode.Parse(json);
        string callId = (string)e["CallId"], action = (string)e["Action"];
        state.Events.Enqueue(new { Participant = participant, Event = e });
        if (action == "hungup")
            state.Calls.TryRemove(callId, out _);
        else
            state.Calls[callId] = action;
    }

    public void SetCallId(string octiCallId, string callId)
    {
        if (state.ParticipantOf(Context.ConnectionId) == null)
            throw new HubException("Not connected");
        state.CallIds[octiCallId] = callId;
    }

    public override Task OnDisconnectedAsync(Exception exception)
    {
        var participant = state.ParticipantOf(Context.ConnectionId);
        if (participant != null)
            state.Connected.TryRemove(participant, out _);
        return base.OnDisconnectedAsync(exception);
    }
}
