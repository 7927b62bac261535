// Stand-in for the NetSapiens socket.io v2 (engine.io 3) event server on port 8001 that
// 034 Device.NetSapiens SocketClient connects to. Clients emit `subscribe` {domain, filter, type, bearer};
// the ns-api stand-in (stubs/Servers/src/NetSapiens) POSTs each event it raises to /push as
// {domain, user, type, data, tokens} and it is emitted to the sockets subscribed to that domain, user and
// type with a bearer that is among the user's valid tokens.
// Usage: node server.js [port] (default 8001), listening on 127.0.0.1.
const http = require('http');

const port = parseInt(process.argv[2] || process.env.PORT || '8001', 10);
const server = http.createServer((req, res) => {
  if (req.method !== 'POST' || req.url !== '/push') {
    res.writeHead(404); res.end(); return;
  }
  let body = '';
  req.on('data', c => { body += c; });
  req.on('end', () => {
    let ev;
    try { ev = JSON.parse(body); } catch (e) { res.writeHead(400); res.end('bad json'); return; }
    let sent = 0;
    for (const socket of Object.values(io.sockets.sockets)) {
      const subs = socket.subscriptions || [];
      if (subs.some(s => s.domain === ev.domain && s.filter === ev.user && s.type === ev.type &&
          (ev.tokens || []).includes(s.bearer))) {
        socket.emit(ev.type, ev.data);
        sent++;
      }
    }
    res.writeHead(200, { 'Content-Type': 'application/json' });
    res.end(JSON.stringify({ sent }));
  });
});
const io = require('socket.io')(server);

io.on('connection', socket => {
  socket.subscriptions = [];
  socket.on('subscribe', sub => {
    if (sub && sub.domain && sub.filter && sub.type && sub.bearer) {
      socket.subscriptions.push({ domain: sub.domain, filter: sub.filter, type: sub.type, bearer: sub.bearer });
    }
  });
});

server.listen(port, '127.0.0.1', () => console.log(`NetSapiensEvents listening on 127.0.0.1:${port}`));
