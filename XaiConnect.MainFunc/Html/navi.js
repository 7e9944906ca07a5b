/*
 * ナビ地図スクリプト（gasinfo.html が読み込む）：地図スクリプト map.js をそのまま使う。
 */
document.write('<script type="text/javascript" src="map.js"><\/script>');
