/*
 * Maintains a Socket.IO connection on port 8001 of the base URL, with automatic reconnection off,
 * a 10-second connect timeout and engine protocol 3. Every incoming event is reported as raw text
 * to the received callback, and "call" events are also deserialized to CallDto and raised as Call.
 * Errors and disconnects move State, which raises StateChanged only on a real change. Connect must
 * finish before Subscribe, and each sent payload is reported to the sent callback after emitting.
 */
using Device.NetSapiens.Client.DTO.Json;
using Device.NetSapiens.Client.SocketDTO;
using Newtonsoft.Json;
using SocketIOClient;
using SocketIOClient.JsonSerializer;
using SocketIOClient.Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using IXRIRIX.Common.Extensions;
using IXRIRIX.Common.Logging;

namespace Device.NetSapiens.Client
{
    public class SocketClient : IDisposable
    {
        public enum SocketState
        {
            Initial,
            NotConnected,
            Connected,
            Error
        }

        public class CallEventArgs : EventArgs
        {
            public CallDto Call { get; }

            public CallEventArgs(CallDto call)
            {
                Call = call;
            }
        }

        public class StateChangedEventArgs : EventArgs
        {
            public SocketState State { get; }
            public StateChangedEventArgs(SocketState state)
            {
                State = state;
            }
        }

        /// <summary>
        /// Milliseconds, converted to a TimeSpan for the connection options.
        /// </summary>
        private const int ConnectTimeout = 10000;

        private readonly Action<string, string> _sent;
        private readonly Action<string, string> _received;

        private SocketState _state;

        public const string EVENT_CALL = "call";
        public const string EVENT_PRESENCE = "presence";
        public const string EVENT_SUBSCRIBE = "subscribe";

        private readonly SocketIO _client;

        /// <summary>
        /// The setter compares before assigning, so repeated identical states raise no event; the
        /// initial Initial value never raises one.
        /// </summary>
        public SocketState State
        {
            get => _state;

            set
            {
                if (value != _state)
                {
                    _state = value;
                    StateChanged.Raise(this, new StateChangedEventArgs(value));
                }
            }
        }

        public SocketClient(string baseUrl = "https://netsapiens.com", Action<string, string> sent = null, Action<string, string> received = null)
        {
            _sent = sent;
            _received = received;

            // With Reconnection false, a dropped link stays NotConnected until Connect is called
            // again.
            _client = new SocketIO(new Uri(baseUrl).ChangePort(8001), new SocketIOOptions()
            {
                Reconnection = false,
                ConnectionTimeout = TimeSpan.FromMilliseconds(ConnectTimeout),
                EIO = 3
            })
            {
                JsonSerializer = new NewtonsoftJsonSerializer(),
            };

            _client.OnAny((name, response) =>
            {
                _received?.Invoke(name, response.ToString());
            });

            // The Call event fires on the Socket.IO callback thread, in addition to the OnAny
            // report for the same message.
            _client.On(EVENT_CALL, response =>
            {
                Call.Raise(this, new CallEventArgs(response.GetValue<CallDto>()));
            });

            _client.OnError += (sender, s) =>
            {
                State = SocketState.Error;
            };

            _client.OnDisconnected += (sender, s) =>
            {
                State = SocketState.NotConnected;
            };

        }

        public async Task Connect()
        {
            await _client.ConnectAsync();
            // State becomes Connected only after ConnectAsync returns; if it throws, State is
            // unchanged.
            State = SocketState.Connected;
        }

        public event EventHandler<StateChangedEventArgs> StateChanged;

        public event EventHandler Presence;

        public event EventHandler<CallEventArgs> Call;

        public Task Subscribe(SubscribeDto dto)
        {
            return Send(EVENT_SUBSCRIBE, dto);
        }

        private async Task Send(string eventString, object payload)
        {
            Logger.Trace($"{nameof(eventString)}: {eventString}, {nameof(payload)}: {payload}");
            await _client.EmitAsync(eventString, payload);
            // The sent callback runs only after EmitAsync succeeds and receives the payload as
            // indented JSON.
            _sent?.Invoke(eventString, payload.SerializeToJson(Formatting.Indented));
        }

        public void Dispose()
        {
            // Starts the disconnect without waiting, so Dispose returns before the socket has
            // closed.
            Task.Run(() => _client.DisconnectAsync());
        }
    }
}
