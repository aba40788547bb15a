using System;
using System.Collections;
using System.Drawing;

namespace Valvador
{
	/// <summary>
	/// Formで設定する項目の保存用クラス
	/// </summary>
	public class AppSettings
	{
		/// <summary>
		/// 単利フラグ
		/// </summary>
		public bool TanriFlag;

		/// <summary>
		/// タチバナの口座区分
		/// </summary>
		public KouzaKubun TachibanaKouzaKubun;

		/// <summary>
		/// カーソルラインの色
		/// </summary>
		public int CursorLineColor;

		/// <summary>
		/// 方向性取引の時刻（時）
		/// </summary>
		public int DirectionHour;
		/// <summary>
		/// 方向性取引の時刻（分）
		/// </summary>
		public int DirectionMinute;
		/// <summary>
		/// 方向性取引の時刻（秒）
		/// </summary>
		public int DirectionSecond;

		/// <summary>
		/// データ初期化の種類
		/// </summary>
		public int DataInitType;

		/// <summary>
		/// JPXダウンロード　日付検索方法のフラグ
		/// true : 年々     false : 全期間
		/// </summary>
		public Boolean NenjiFlag = true;


		/// <summary>
		/// バックテスト期間（初め）
		/// </summary>
		public DateTime BackTestFromDate = new DateTime(2009, 1, 1);

		/// <summary>
		/// バックテスト期間（終わり）
		/// </summary>
		public DateTime BackTestToDate = new DateTime(2011, 12, 30);

		/// <summary>
		/// インジケータ画面の開始日
		/// </summary>
		public DateTime IndicatorViewFromDate = new DateTime(2009, 1, 1);


		/// <summary>
		/// 方向性取引の運用資金
		/// </summary>
		public double DirectionMoney = 1000000;

		/// <summary>
		/// データ取得ページのログインID
		/// </summary>
		public String DataGetID = "";

		/// <summary>
		/// データ取得ページのログインパス
		/// </summary>
		public Byte[] DataGetPassword = new Byte[0];


		/// <summary>
		/// タチバナのログインID
		/// </summary>
		public String TachibanaID = "";

		/// <summary>
		/// タチバナのログインパス
		/// </summary>
		public Byte[] TachibanaPass = new Byte[0];

		/// <summary>
		/// タチバナの２次認証パス
		/// </summary>
		public Byte[] TachibanaPass2nd = new Byte[0];

		/// <summary>
		/// Yahoo Financeのティッカー
		/// </summary>
		public String YFTickers = string.Empty;

		/// <summary>
		/// Tiingoのティッカー
		/// </summary>
		public String TiingoTickers = string.Empty;

		/// <summary>
		/// TiingoのAPIトークン
		/// </summary>
		public Byte[] TiingoAPIToken = new Byte[0];



		/// <summary>
		/// wimデータ保存先のフォルダ
		/// </summary>
		public String TenYearCDFolder = "";


		/// <summary>
		/// クォート画面での選択銘柄
		/// </summary>
		public String SelectedQuoteInQuoteView = "0101";
		/// <summary>
		/// チャート画面での選択銘柄
		/// </summary>
		public String SelectedQuoteInChartView = "0101";


		/// <summary>
		/// Ｑｕｏｔｅ銘柄名での検索条件
		/// </summary>
		public String SearchString = "";

		/// <summary>
		/// チャート画面のチャート幅
		/// </summary>
		public int ChartViewWidth = 200;

		/// <summary>
		/// チャート画面のチャート位置
		/// </summary>
		public int ChartViewXPosition = 200;




		/// <summary>
		/// チャート画面のインジケータ配列
		/// </summary>
		public ArrayList ChartIndicators = new ArrayList();
		/// <summary>
		/// チャート画面のインジケータ色
		/// </summary>
		public ArrayList ChartIndicatorColors = new ArrayList();

		/// <summary>
		/// チャート画面での横軸の下限値
		/// </summary>
		public Double AxisLimitXmin = new DateTime(1990, 1, 1).ToOADate();
		/// <summary>
		/// チャート画面での横軸の上限値
		/// </summary>
		public Double AxisLimitXmax = DateTime.Today.ToOADate();


		/// <summary>
		/// チャート画面で表示する日付
		/// </summary>
		public DateTime ChartTheDay = DateTime.Today;

		/// <summary>
		/// チャート画面でカーソルラインを描画するかどうか
		/// </summary>
		public Boolean DrawChartCusorLine = true;

		/// <summary>
		/// データ表画面のインジケータ配列
		/// </summary>
		public ArrayList DataViewIndicators = new ArrayList();
		/// <summary>
		/// 時系列サマリー画面のインジケータ配列
		/// </summary>
		public ArrayList TimeSeriesSummaryIndicators = new ArrayList();
		/// <summary>
		/// システム作成画面のインジケータ配列
		/// </summary>
		public ArrayList BatchStrategies = new ArrayList();


		/// <summary>
		/// ランキング画面のインジケータ配列
		/// </summary>
		public ArrayList RankingViewIndicators = new ArrayList();
		/// <summary>
		/// インジケータ画面のインジケータ配列
		/// </summary>
		public ArrayList IndicatorViewIndicators = new ArrayList();


		/// <summary>
		/// タワー株のライセンスキー
		/// </summary>
		public String TowerTicket = "";
		/// <summary>
		/// タワー株のライセンスパス
		/// </summary>
		public String TowerPassword = "";

		/// <summary>
		/// 方向性取引（リアル発注）
		/// 最後のシグナル時刻から１分経過していればタイマーを停止する
		/// True 停止中  False　停止機能オフ
		/// </summary>
		public Boolean DirectionTimerStop = true;

		/// <summary>
		/// 方向性取引
		/// bat戦略作成直後に自動で神託発令
		/// </summary>
		public Boolean AutoOrder = true;

		/// <summary>
		/// カレント戦略の名称
		/// </summary>
		public String LastStrategy = string.Empty;


		/// <summary>
		/// 各画面の座標
		/// </summary>
		public Point MainWindowLocation;
		/// <summary>
		/// These locations have no initializer, so a window whose position was never stored stays
		/// at (0,0).
		/// </summary>
		public Point SerialBTLocation;
		public Point TachibanaLocation;
		public Point PosStateLocation;
		public Point TimeSeriesSummaryLocation;
		public Point TimeSeriesItemSelecterLocation;
		/// <summary>
		/// 各画面のサイズ
		/// </summary>
		public int MainWindowWidth = -1;
		/// <summary>
		/// 各画面のサイズ
		/// </summary>
		public int MainWindowHeight = -1;
		/// <summary>
		/// -1 is the initial value of every stored size, which tells a size that was never saved
		/// apart from a real width or height, since those cannot be negative. Each width has a
		/// matching height, and both start unset.
		/// </summary>
		public int SerialBTWidth = -1;
		public int SerialBTHeight = -1;
		public int TachibanaWidth = -1;
		public int TachibanaHeight = -1;
		public int PosStateWidth = -1;
		public int PosStateHeight = -1;
		public int TimeSeriesSummaryWidth = -1;
		public int TimeSeriesSummaryHeight = -1;
		public int TimeSeriesItemSelecterWidth = -1;
		public int TimeSeriesItemSelecterHeight = -1;

		/// <summary>
		/// 発注ファイル名（エントリー）
		/// </summary>
		public String EntryFileName = string.Empty;
		/// <summary>
		/// 発注ファイル名（エグジット）
		/// </summary>
		public String ExitFileName = string.Empty;
		/// <summary>
		/// 発注ファイル名を記憶するかどうか
		/// </summary>
		public Boolean RememberOrderFileName = true;


	}
}
