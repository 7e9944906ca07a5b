/*
 * 地図スクリプト（地図ページ index.html / lineinfo.html / compzonedisp.html などが読み込む）
 * Plainest working form of the map script: it reads the marker and line lists the program hands over
 * through window.external (the map host view model) and draws them on a canvas. Map tiles need a tile
 * server that cannot be had here, so the background is blank. Every global function below is one the
 * program calls with WebBrowser.InvokeScript.
 */
var mapJson = (function () {
    var host = window.external;
    var canvas = null, ctx = null;
    var data = {};
    var view = { lat: 35.68, lon: 139.76, zoom: 15 }, firstView = null;
    /* 経過時間フラグは FlagList にあれば描く（地図画面は showFlag / hideFlag で切り替える） */
    var showFlags = true, popups = {}, editMarkers = [], editVisible = true;
    var gpxLayers = [], csvLayers = [];
    var drag = null, areaMode = false, area = null;
    var LISTS = ['MakerList', 'LineList', 'AlarmLineList', 'FlagList', 'OrgLineList', 'DefLineList', 'MeasureLineList', 'ConnectLineList'];
    var LINE_STYLES = [
        ['MeasureLineList', '#9e9e9e', 3], ['OrgLineList', '#1565c0', 4], ['DefLineList', '#ef6c00', 4],
        ['ConnectLineList', '#d50000', 3], ['LineList', '#1565c0', 3], ['AlarmLineList', '#d50000', 5]];

    /* 地図ホストの値を読む（ホストが無いときは既定値） */
    function hostGet(name, def) {
        try { var v = host[name]; return (v === undefined || v === null) ? def : v; } catch (e) { return def; }
    }
    function hostSet(name, value) {
        try { host[name] = value; } catch (e) { }
    }
    /* GetMapDataString の文字列（"[ {...},{...} ],"）を配列にする */
    function readList(name) {
        var text = String(hostGet(name, '')).replace(/^\s+|[\s,]+$/g, '');
        if (!text) { return []; }
        try { return JSON.parse(text); } catch (e) { return []; }
    }
    function readAll() {
        for (var i = 0; i < LISTS.length; i++) { data[LISTS[i]] = readList(LISTS[i]); }
    }
    /* 連続する同じキー・ライン番号の点を1本の線にする */
    function groupLines(points) {
        var lines = [], cur = null, last = null;
        for (var i = 0; i < points.length; i++) {
            var p = points[i], id = p.key + '|' + (p.line === undefined ? '' : p.line);
            if (id !== last) { cur = []; lines.push(cur); last = id; }
            cur.push(p);
        }
        return lines;
    }

    /* メルカトル投影（ズームレベルごとに256px × 2^zoom） */
    function worldSize(zoom) { return 256 * Math.pow(2, zoom); }
    function project(lat, lon, zoom) {
        var s = worldSize(zoom), sin = Math.sin(lat * Math.PI / 180);
        sin = Math.max(Math.min(sin, 0.9999), -0.9999);
        return { x: (lon + 180) / 360 * s, y: (0.5 - Math.log((1 + sin) / (1 - sin)) / (4 * Math.PI)) * s };
    }
    function unproject(x, y, zoom) {
        var s = worldSize(zoom), n = Math.PI - 2 * Math.PI * y / s;
        return { lon: x / s * 360 - 180, lat: 180 / Math.PI * Math.atan(0.5 * (Math.exp(n) - Math.exp(-n))) };
    }
    function toScreen(lat, lon) {
        var c = project(view.lat, view.lon, view.zoom), p = project(lat, lon, view.zoom);
        return { x: p.x - c.x + canvas.width / 2, y: p.y - c.y + canvas.height / 2 };
    }
    function toLatLon(x, y) {
        var c = project(view.lat, view.lon, view.zoom);
        return unproject(c.x + x - canvas.width / 2, c.y + y - canvas.height / 2, view.zoom);
    }

    /* 全ての点が収まる表示にする */
    function fitPoints(points) {
        if (points.length === 0) { return; }
        var minLat = 90, maxLat = -90, minLon = 180, maxLon = -180;
        for (var i = 0; i < points.length; i++) {
            minLat = Math.min(minLat, points[i].lat); maxLat = Math.max(maxLat, points[i].lat);
            minLon = Math.min(minLon, points[i].lon); maxLon = Math.max(maxLon, points[i].lon);
        }
        view.lat = (minLat + maxLat) / 2; view.lon = (minLon + maxLon) / 2;
        for (view.zoom = 18; view.zoom > 1; view.zoom--) {
            var a = project(maxLat, minLon, view.zoom), b = project(minLat, maxLon, view.zoom);
            if (b.x - a.x <= canvas.width - 40 && b.y - a.y <= canvas.height - 40) { break; }
        }
    }
    function allPoints() {
        var pts = [];
        for (var i = 0; i < LISTS.length; i++) { pts = pts.concat(data[LISTS[i]] || []); }
        var layers = gpxLayers.concat(csvLayers);
        for (var j = 0; j < layers.length; j++) { pts = pts.concat(layers[j]); }
        return pts;
    }
    function fit() {
        fitPoints(allPoints());
        pushStatus();
    }

    /* 描画 */
    function drawLine(points, color, width) {
        if (points.length === 0) { return; }
        ctx.strokeStyle = color; ctx.fillStyle = color; ctx.lineWidth = width;
        ctx.beginPath();
        for (var i = 0; i < points.length; i++) {
            var s = toScreen(points[i].lat, points[i].lon);
            if (i === 0) { ctx.moveTo(s.x, s.y); } else { ctx.lineTo(s.x, s.y); }
        }
        if (points.length === 1) { var o = toScreen(points[0].lat, points[0].lon); ctx.arc(o.x, o.y, width, 0, 2 * Math.PI); ctx.fill(); }
        ctx.stroke();
    }
    function drawDot(p, color, radius) {
        var s = toScreen(p.lat, p.lon);
        ctx.fillStyle = color; ctx.beginPath(); ctx.arc(s.x, s.y, radius, 0, 2 * Math.PI); ctx.fill();
        return s;
    }
    function drawText(text, x, y) {
        ctx.fillStyle = '#000'; ctx.font = '12px sans-serif'; ctx.fillText(text, x, y);
    }
    function redraw() {
        if (!ctx) { return; }
        ctx.clearRect(0, 0, canvas.width, canvas.height);
        ctx.fillStyle = '#f4f4f0'; ctx.fillRect(0, 0, canvas.width, canvas.height);
        for (var i = 0; i < LINE_STYLES.length; i++) {
            var lines = groupLines(data[LINE_STYLES[i][0]] || []);
            for (var j = 0; j < lines.length; j++) { drawLine(lines[j], LINE_STYLES[i][1], LINE_STYLES[i][2]); }
        }
        var split = (data.OrgLineList || []).concat(data.DefLineList || []);
        for (var k = 0; k < split.length; k++) { if (split[k].disp === 'org') { drawDot(split[k], '#0d47a1', 3); } }
        for (var g = 0; g < gpxLayers.length; g++) { drawLine(gpxLayers[g], '#2e7d32', 3); }
        for (var c = 0; c < csvLayers.length; c++) { drawLine(csvLayers[c], '#6a1b9a', 3); }
        if (showFlags) {
            var flags = data.FlagList || [];
            for (var f = 0; f < flags.length; f++) {
                var fs = toScreen(flags[f].lat, flags[f].lon);
                ctx.fillStyle = '#2e7d32'; ctx.beginPath();
                ctx.moveTo(fs.x, fs.y); ctx.lineTo(fs.x, fs.y - 14); ctx.lineTo(fs.x + 9, fs.y - 10); ctx.lineTo(fs.x, fs.y - 6); ctx.fill();
            }
        }
        var markers = data.MakerList || [];
        for (var m = 0; m < markers.length; m++) {
            var mk = markers[m], ms = drawDot(mk, mk.select === 1 ? '#d50000' : '#ff9800', mk.select === 1 ? 8 : 6);
            drawText(mk.label || '', ms.x + 9, ms.y + 4);
            if (popups[mk.key + '_' + mk.id]) {
                var rows = [mk.date, mk.user, mk.model, mk.kind, mk.serial];
                ctx.fillStyle = 'rgba(255,255,255,0.9)'; ctx.fillRect(ms.x + 8, ms.y + 8, 180, rows.length * 15 + 6);
                for (var r = 0; r < rows.length; r++) { drawText(rows[r] || '', ms.x + 12, ms.y + 22 + r * 15); }
            }
        }
        if (editVisible) {
            for (var e = 0; e < editMarkers.length; e++) {
                var es = toScreen(editMarkers[e].lat, editMarkers[e].lon);
                ctx.fillStyle = '#000'; ctx.beginPath();
                ctx.moveTo(es.x, es.y - 8); ctx.lineTo(es.x + 6, es.y); ctx.lineTo(es.x, es.y + 8); ctx.lineTo(es.x - 6, es.y); ctx.fill();
            }
        }
        if (area) {
            ctx.strokeStyle = '#000'; ctx.lineWidth = 1;
            ctx.strokeRect(Math.min(area.x0, area.x1), Math.min(area.y0, area.y1), Math.abs(area.x1 - area.x0), Math.abs(area.y1 - area.y0));
        }
    }

    /* 表示中の中心・ズームを地図ホストへ渡す */
    function pushStatus() {
        hostSet('CenterLat', view.lat); hostSet('CenterLon', view.lon); hostSet('Zoom', view.zoom); hostSet('HtmlZoom', 1);
    }
    /* 地図ホストの中心・ズームで表示する（ホストに値が無いときはそのまま） */
    function pullStatus() {
        var zoom = Number(hostGet('Zoom', 0));
        if (zoom > 0) { view.zoom = zoom; view.lat = Number(hostGet('CenterLat', view.lat)); view.lon = Number(hostGet('CenterLon', view.lon)); }
    }
    /* 利用者の操作で表示が変わったことを知らせる */
    function viewChanged() {
        pushStatus();
        hostSet('CallBaseMapInfo', true);
    }

    /* クリックした点のキーを地図ホストへ渡す */
    function pick(x, y) {
        var best = null, bestDist = 10;
        var markers = data.MakerList || [];
        for (var m = 0; m < markers.length; m++) {
            var ms = toScreen(markers[m].lat, markers[m].lon), dm = Math.sqrt(Math.pow(ms.x - x, 2) + Math.pow(ms.y - y, 2));
            if (dm < bestDist) { best = markers[m]; bestDist = dm; }
        }
        if (best) {
            var popupKey = best.key + '_' + best.id;
            if (popups[popupKey]) { delete popups[popupKey]; try { host.HidePopupKey(popupKey); } catch (e) { } }
            else { popups[popupKey] = true; try { host.ShowPopupKey(popupKey); } catch (e) { } }
            hostSet('StrSelectKey', best.key);
            redraw();
            return;
        }
        var names = ['OrgLineList', 'DefLineList', 'MeasureLineList', 'LineList', 'AlarmLineList'];
        for (var n = 0; n < names.length; n++) {
            var pts = data[names[n]] || [];
            for (var i = 0; i < pts.length; i++) {
                var s = toScreen(pts[i].lat, pts[i].lon), d = Math.sqrt(Math.pow(s.x - x, 2) + Math.pow(s.y - y, 2));
                if (d < bestDist) { best = pts[i]; bestDist = d; }
            }
        }
        if (best) { hostSet('StrSelectKey', String(best.key)); }
    }
    function editMarkerAt(x, y) {
        for (var i = 0; editVisible && i < editMarkers.length; i++) {
            var s = toScreen(editMarkers[i].lat, editMarkers[i].lon);
            if (Math.abs(s.x - x) < 8 && Math.abs(s.y - y) < 8) { return editMarkers[i]; }
        }
        return null;
    }

    /* マウス操作：ドラッグで移動、ホイールでズーム、クリックで選択、領域指定 */
    function bindMouse() {
        canvas.onmousedown = function (ev) {
            var x = ev.offsetX, y = ev.offsetY;
            drag = { x: x, y: y, moved: false, marker: editMarkerAt(x, y) };
            if (areaMode) { area = { x0: x, y0: y, x1: x, y1: y }; }
        };
        canvas.onmousemove = function (ev) {
            if (!drag) { return; }
            var x = ev.offsetX, y = ev.offsetY;
            if (Math.abs(x - drag.x) + Math.abs(y - drag.y) > 2) { drag.moved = true; }
            if (area) { area.x1 = x; area.y1 = y; }
            else if (drag.marker) { var ll = toLatLon(x, y); drag.marker.lat = ll.lat; drag.marker.lon = ll.lon; }
            else { var c = toLatLon(canvas.width / 2 - (x - drag.x), canvas.height / 2 - (y - drag.y)); view.lat = c.lat; view.lon = c.lon; drag.x = x; drag.y = y; }
            redraw();
        };
        canvas.onmouseup = function (ev) {
            if (!drag) { return; }
            if (area) {
                var a = toLatLon(Math.min(area.x0, area.x1), Math.min(area.y0, area.y1)), b = toLatLon(Math.max(area.x0, area.x1), Math.max(area.y0, area.y1));
                area = null; areaMode = false;
                if (drag.moved) { fitPoints([a, b]); viewChanged(); }
            } else if (!drag.moved) {
                pick(ev.offsetX, ev.offsetY);
            } else if (!drag.marker) {
                viewChanged();
            }
            drag = null;
            redraw();
        };
        canvas.onmousewheel = function (ev) {
            setZoom(view.zoom + (ev.wheelDelta > 0 ? 1 : -1));
            return false;
        };
    }
    function setZoom(zoom) {
        view.zoom = Math.max(1, Math.min(20, zoom));
        redraw();
        viewChanged();
    }

    /* ファイルを選んで読み込む（GPX・CSVの重ね表示） */
    function chooseFile(accept, onText) {
        var input = document.createElement('input');
        input.type = 'file'; input.accept = accept; input.style.display = 'none';
        input.onchange = function () {
            if (!input.files || input.files.length === 0) { return; }
            var reader = new FileReader();
            reader.onload = function () { onText(String(reader.result)); fit(); redraw(); };
            reader.readAsText(input.files[0]);
        };
        document.body.appendChild(input);
        input.click();
    }
    function parseGpx(text) {
        var doc = new DOMParser().parseFromString(text, 'text/xml'), layers = [];
        var groups = [['trkseg', 'trkpt'], ['rte', 'rtept']];
        for (var g = 0; g < groups.length; g++) {
            var segs = doc.getElementsByTagName(groups[g][0]);
            for (var i = 0; i < segs.length; i++) { layers.push(nodesToPoints(segs[i].getElementsByTagName(groups[g][1]))); }
        }
        var wpts = nodesToPoints(doc.getElementsByTagName('wpt'));
        for (var w = 0; w < wpts.length; w++) { layers.push([wpts[w]]); }
        return layers;
    }
    function nodesToPoints(nodes) {
        var pts = [];
        for (var i = 0; i < nodes.length; i++) {
            pts.push({ lat: parseFloat(nodes[i].getAttribute('lat')), lon: parseFloat(nodes[i].getAttribute('lon')) });
        }
        return pts;
    }
    function parseCsv(text) {
        var rows = text.split(/\r?\n/), head = rows[0].split(','), latCol = -1, lonCol = -1, pts = [];
        for (var h = 0; h < head.length; h++) {
            var name = head[h].replace(/"/g, '').toLowerCase();
            if (name.indexOf('緯度') >= 0 || name.indexOf('lat') >= 0) { latCol = h; }
            if (name.indexOf('経度') >= 0 || name.indexOf('lon') >= 0) { lonCol = h; }
        }
        for (var r = 1; latCol >= 0 && lonCol >= 0 && r < rows.length; r++) {
            var cells = rows[r].split(','), lat = parseFloat((cells[latCol] || '').replace(/"/g, '')), lon = parseFloat((cells[lonCol] || '').replace(/"/g, ''));
            if (lat && lon) { pts.push({ lat: lat, lon: lon }); }
        }
        return pts.length ? [pts] : [];
    }

    return {
        /* ページ読込時：キャンバスを作り、ホストのデータを描く */
        initMap: function () {
            var div = document.getElementById('map');
            canvas = document.createElement('canvas');
            canvas.width = div.clientWidth; canvas.height = div.clientHeight;
            div.appendChild(canvas);
            ctx = canvas.getContext('2d');
            bindMouse();
            readAll();
            fitPoints(allPoints());
            pullStatus();
            firstView = { lat: view.lat, lon: view.lon, zoom: view.zoom };
            redraw();
        },
        reload: function (fitView) { readAll(); if (fitView) { fit(); } redraw(); },
        clear: function () { for (var i = 0; i < LISTS.length; i++) { data[LISTS[i]] = []; } redraw(); },
        fit: function () { fit(); redraw(); },
        origin: function () { if (firstView) { view.lat = firstView.lat; view.lon = firstView.lon; view.zoom = firstView.zoom; } redraw(); viewChanged(); },
        zoom: function (step) { setZoom(view.zoom + step); },
        flags: function (visible) { showFlags = visible; redraw(); },
        addEditMarker: function () { editMarkers.push({ lat: view.lat, lon: view.lon, lat0: view.lat, lon0: view.lon }); editVisible = true; redraw(); },
        deleteEditMarker: function () { editMarkers.pop(); redraw(); },
        hideEditMarkers: function () { editVisible = false; redraw(); },
        restoreEditMarkers: function () {
            for (var i = 0; i < editMarkers.length; i++) { editMarkers[i].lat = editMarkers[i].lat0; editMarkers[i].lon = editMarkers[i].lon0; }
            editVisible = true; redraw();
        },
        addGpx: function () { chooseFile('.gpx', function (text) { gpxLayers = gpxLayers.concat(parseGpx(text)); }); },
        clearGpx: function () { gpxLayers = []; redraw(); },
        addCsv: function () { chooseFile('.csv', function (text) { csvLayers = csvLayers.concat(parseCsv(text)); }); },
        clearCsv: function () { csvLayers = []; redraw(); },
        pushStatus: pushStatus,
        viewOption: function () { readAll(); pullStatus(); redraw(); },
        startArea: function () { areaMode = true; },
        handOver: viewChanged,
        changeZoom: function () { var zoom = Number(hostGet('Zoom', view.zoom)); if (zoom > 0) { view.zoom = zoom; } redraw(); pushStatus(); }
    };
})();

/* 地図を読み直して全体を表示する（地図エクスポート） */
function initialize() { mapJson.reload(true); }
/* 経過時間フラグの表示・非表示（地図） */
function showFlag() { mapJson.flags(true); }
function hideFlag() { mapJson.flags(false); }
/* 拡大・縮小 */
function zoomIn() { mapJson.zoom(1); }
function zoomOut() { mapJson.zoom(-1); }
/* 全体表示・元の表示 */
function fitBounds() { mapJson.fit(); }
function originSize() { mapJson.origin(); }
/* 結合・分割のラインを描く・消す */
function initializeTipMap() { mapJson.reload(false); }
function clearTipMap() { mapJson.clear(); }
/* 計測一覧：消す、描き直す、読み直して全体表示 */
function reloadkaiyama() { mapJson.clear(); }
function addMarkerAndPolyline() { mapJson.reload(false); }
function reloadnaiyama() { mapJson.reload(true); }
/* 計測一覧：編集マーカー */
function addMarker() { mapJson.addEditMarker(); }
function deleteMarker() { mapJson.deleteEditMarker(); }
function editMarkerClear() { mapJson.hideEditMarkers(); }
function editMarkerRestore() { mapJson.restoreEditMarkers(); }
/* 地図：GPX・CSVの重ね表示 */
function addGpx() { mapJson.addGpx(); }
function clearGpx() { mapJson.clearGpx(); }
function addCsv() { mapJson.addCsv(); }
function clearCsv() { mapJson.clearCsv(); }
/* 報告書編集（707）：表示状態の受け渡し、領域指定、待避、ズーム */
function getMapStatus() { mapJson.pushStatus(); }
function viewOption() { mapJson.viewOption(); }
function redrawOutput() { mapJson.viewOption(); }
function startArea() { mapJson.startArea(); }
function evacuateMap() { mapJson.handOver(); }
function changeZoom() { mapJson.changeZoom(); }
