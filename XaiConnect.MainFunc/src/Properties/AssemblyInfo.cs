using System.Runtime.CompilerServices;

// 地図出力・グラフ作成の内部クラスを単体テストから使用する
[assembly: InternalsVisibleTo("XaiConnect.Tests")]
