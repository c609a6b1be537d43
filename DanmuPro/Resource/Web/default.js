// DanmuPro's OBS overlay page. The first frame of DanmuPro's websocket server is the run's key;
// each later binary frame is one overlay message: UTF-8 JSON, SM4 (ECB, PKCS7) under the key
// derived from it. Each message's line is shown as the HTML DanmuPro built for it.
var ws = new WebSocket('ws://127.0.0.1:port/');
ws.binaryType = 'arraybuffer';
var practicalKey = null;

// As FleckServer.GetPracticalKey: 16 bytes rotated out of the key's tail past its first 8 bytes.
function getPracticalKey(generatedKey) {
    var tail = generatedKey.slice(8);
    var offset = tail[16] + 16;
    var key = [];
    for (var i = 0; i < 16; i++) {
        key.push(tail[(i + offset) % tail.length]);
    }
    return key;
}

ws.onmessage = function (e) {
    if (typeof e.data === 'string') { return; } // the server's echo of what a client sent
    var bytes = Array.prototype.slice.call(new Uint8Array(e.data));
    if (practicalKey === null) {
        practicalKey = getPracticalKey(bytes);
        return;
    }
    var message = JSON.parse(sm4.decrypt(bytes, practicalKey));
    if (message.data && message.data.merge) {
        var line = document.createElement('div');
        line.innerHTML = (message.data.merge_rank || '') + message.data.merge;
        document.getElementById('list').appendChild(line);
    }
};
