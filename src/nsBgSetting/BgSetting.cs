/*
 * Holds a fixed table of lighting and effect settings, one entry per background. Each
 * DataListClass entry stores an id and a file_id. For each of three weather variants, marked by
 * the suffixes _s, _v and _w, it also stores rim light, ambient light, lens, post-effect filter
 * and effect settings. The table sBgDataListTbl is built once by the static initializer through
 * the 38-argument constructor, and entry n has id n, so an EDataList value cast to int indexes it.
 * Colors are written as 8-bit channel values divided by 0xff, which gives Unity's 0 to 1 range.
 */
using UnityEngine;

namespace nsBgSetting
{
	/// <summary>
	/// 背景データ
	/// </summary>
	static class BgSetting
	{
		/// <summary>
		/// 列挙型
		/// </summary>
		public enum EDataList
		{
			/// <summary>
			/// Each value equals the index of its entry in sBgDataListTbl and that entry's id, from
			/// BG_0 = 0 up to BG_7 = 7.
			/// </summary>
			BG_0 = 0,
			BG_1,
			BG_2,
			BG_3,
			/// <summary>
			/// The enum, the table order and the id field must stay aligned; inserting a value in
			/// the middle shifts every later index.
			/// </summary>
			BG_4,
			BG_5,
			BG_6,
			BG_7,
			/// <summary>
			/// MAX is 8, the number of table entries, and serves as the count; any value from MAX
			/// upward is out of range for the table. A new background needs a value added before
			/// MAX and a table entry appended with the next id.
			/// </summary>
			MAX
		}

		/// <summary>
		/// 背景リストクラス
		/// </summary>
		public class DataListClass
		{
			/// <summary>
			/// In the table, id always equals the entry's position (0 to 7) and the matching
			/// EDataList value.
			/// </summary>
			public int id;					//!< id
			/// <summary>
			/// An int; every table entry sets it equal to its own id.
			/// </summary>
			public int file_id;				//!< ファイル名

			/// <summary>
			/// Flags are stored as int rather than bool; every table entry sets every flag in this
			/// class to 0.
			/// </summary>
			public int rim_s_flag;			//!< 晴リムライトフラグ
			/// <summary>
			/// Every entry sets all three rim colors to 0x80 / 0xff on R, G and B. That is 128 /
			/// 255 ≈ 0.502, a mid grey, with alpha 1.
			/// </summary>
			public Color rim_s_color;		//!< 晴リムライト色
			/// <summary>
			/// Every entry sets all three rim powers to 10.0.
			/// </summary>
			public float rim_s_power;		//!< 晴リムライトパワー
			/// <summary>
			/// The _v fields mirror the _s fields one for one, and every table entry gives both the
			/// same values.
			/// </summary>
			public int rim_v_flag;			//!< 曇リムライトフラグ
			public Color rim_v_color;		//!< 曇リムライト色
			public float rim_v_power;		//!< 曇リムライトパワー
			/// <summary>
			/// The _w fields follow the same pattern; in the current table all three weather
			/// variants of each entry are identical.
			/// </summary>
			public int rim_w_flag;			//!< 雨リムライトフラグ
			public Color rim_w_color;		//!< 雨リムライト色
			public float rim_w_power;		//!< 雨リムライトパワー

			/// <summary>
			/// Ambient has a flag and a color per weather, but unlike rim light it has no power
			/// value.
			/// </summary>
			public int amb_s_flag;			//!< 晴アンビエントライトフラグ
			/// <summary>
			/// All ambient colors in the table are 0x00 / 0xff = 0 on each channel, which is black
			/// with alpha 1.
			/// </summary>
			public Color amb_s_color;		//!< 晴アンビエントライト色
			public int amb_v_flag;			//!< 曇アンビエントライトフラグ
			public Color amb_v_color;		//!< 曇アンビエントライト色
			/// <summary>
			/// Set to 0 in every entry, like the other ambient flags.
			/// </summary>
			public int amb_w_flag;			//!< 雨アンビエントライトフラグ
			public Color amb_w_color;		//!< 雨アンビエントライト色

			/// <summary>
			/// Lens settings hold a flag, a world-space-style Vector3 and a material name for each
			/// weather.
			/// </summary>
			public int lens_s_flag;			//!< 晴レンズフラグ
			/// <summary>
			/// Every entry places all three lens positions at (90, 90, 90).
			/// </summary>
			public Vector3 lens_s_pos;		//!< 晴レンズ配置座標
			/// <summary>
			/// A string name. Entry 2 uses one value for all three lens materials, and the other
			/// seven entries share a different value.
			/// </summary>
			public string lens_s_material;	//!< 晴レンズマテリアルファイル名
			public int lens_v_flag;			//!< 曇レンズフラグ
			public Vector3 lens_v_pos;		//!< 曇レンズ配置座標
			public string lens_v_material;	//!< 曇レンズマテリアルファイル名
			/// <summary>
			/// As with the other groups, the _w lens fields carry the same values as _s and _v in
			/// each entry.
			/// </summary>
			public int lens_w_flag;			//!< 雨レンズフラグ
			public Vector3 lens_w_pos;		//!< 雨レンズ配置座標
			public string lens_w_material;	//!< 雨レンズマテリアルファイル名

			/// <summary>
			/// Filter settings hold only a flag and a color per weather.
			/// </summary>
			public int filter_s_flag;		//!< 晴ポストエフェクトフィルターフラグ
			/// <summary>
			/// Every filter color is 0xff / 0xff = 1.0 on each channel, which is white with alpha
			/// 1.
			/// </summary>
			public Color filter_s_color;	//!< 晴ポストエフェクトフィルター色
			public int filter_v_flag;		//!< 曇ポストエフェクトフィルターフラグ
			public Color filter_v_color;	//!< 曇ポストエフェクトフィルター色
			public int filter_w_flag;		//!< 雨ポストエフェクトフィルターフラグ
			public Color filter_w_color;	//!< 雨ポストエフェクトフィルター色

			/// <summary>
			/// Effect settings pair a flag with a prefab name per weather.
			/// </summary>
			public int eff_s_flag;			//!< 晴エフェクトフラグ
			/// <summary>
			/// As with lens materials, entry 2 has its own value for all three effect prefab names,
			/// and the other entries share one value.
			/// </summary>
			public string eff_s_prefab;		//!< 晴エフェクトprefabファイル名
			public int eff_v_flag;			//!< 曇エフェクトフラグ
			public string eff_v_prefab;		//!< 曇エフェクトprefabファイル名
			public int eff_w_flag;			//!< 雨エフェクトフラグ
			/// <summary>
			/// Last field; the constructor takes it as its final argument, in the same order as the
			/// field list.
			/// </summary>
			public string eff_w_prefab;		//!< 雨エフェクトprefabファイル名

			/// <summary>
			/// リスト
			/// </summary>
			public DataListClass
			(
				int _id,
				int _file_id,

				int _rim_s_flag,
				Color _rim_s_color,
				float _rim_s_power,
				int _rim_v_flag,
				Color _rim_v_color,
				float _rim_v_power,
				int _rim_w_flag,
				Color _rim_w_color,
				float _rim_w_power,
				int _amb_s_flag,
				Color _amb_s_color,
				int _amb_v_flag,
				Color _amb_v_color,
				int _amb_w_flag,
				Color _amb_w_color,
				int _lens_s_flag,
				Vector3 _lens_s_pos,
				string _lens_s_material,
				int _lens_v_flag,
				Vector3 _lens_v_pos,
				string _lens_v_material,
				int _lens_w_flag,
				Vector3 _lens_w_pos,
				string _lens_w_material,
				int _filter_s_flag,
				Color _filter_s_color,
				int _filter_v_flag,
				Color _filter_v_color,
				int _filter_w_flag,
				Color _filter_w_color,
				int _eff_s_flag,
				string _eff_s_prefab,
				int _eff_v_flag,
				string _eff_v_prefab,
				int _eff_w_flag,
				string _eff_w_prefab
			)
			{
				// Arguments are positional, and many neighbours share a type, so swapping two of
				// them still compiles. The table puts a comment beside each argument to keep its
				// order aligned with this parameter list.
				id = _id;
				// Each of the 38 parameters is copied to the field of the same name with no
				// checks, so any int and null strings are accepted.
				file_id = _file_id;

				// The rim group takes nine arguments: flag, color and power for _s, then _v, then
				// _w.
				rim_s_flag = _rim_s_flag;
				// Color is a struct, so the field holds its own copy of the value passed in.
				rim_s_color = _rim_s_color;
				rim_s_power = _rim_s_power;
				rim_v_flag = _rim_v_flag;
				rim_v_color = _rim_v_color;
				rim_v_power = _rim_v_power;
				rim_w_flag = _rim_w_flag;
				rim_w_color = _rim_w_color;
				rim_w_power = _rim_w_power;
				// The ambient group takes six arguments: flag and color per weather, in the order
				// _s, _v, _w.
				amb_s_flag = _amb_s_flag;
				amb_s_color = _amb_s_color;
				amb_v_flag = _amb_v_flag;
				amb_v_color = _amb_v_color;
				amb_w_flag = _amb_w_flag;
				amb_w_color = _amb_w_color;
				// The lens group takes nine arguments: flag, position and material name per
				// weather.
				lens_s_flag = _lens_s_flag;
				// Vector3 is also a struct, so each entry keeps its own position value.
				lens_s_pos = _lens_s_pos;
				lens_s_material = _lens_s_material;
				lens_v_flag = _lens_v_flag;
				lens_v_pos = _lens_v_pos;
				lens_v_material = _lens_v_material;
				lens_w_flag = _lens_w_flag;
				lens_w_pos = _lens_w_pos;
				lens_w_material = _lens_w_material;
				// The filter group takes six arguments: flag and color per weather.
				filter_s_flag = _filter_s_flag;
				filter_s_color = _filter_s_color;
				filter_v_flag = _filter_v_flag;
				filter_v_color = _filter_v_color;
				filter_w_flag = _filter_w_flag;
				filter_w_color = _filter_w_color;
				// The effect group takes the last six arguments: flag and prefab name per weather,
				// which close each table entry.
				eff_s_flag = _eff_s_flag;
				eff_s_prefab = _eff_s_prefab;
				eff_v_flag = _eff_v_flag;
				eff_v_prefab = _eff_v_prefab;
				eff_w_flag = _eff_w_flag;
				eff_w_prefab = _eff_w_prefab;
			}
		};

		/// <summary>
		/// リストテーブル
		/// </summary>
		public static DataListClass[] sBgDataListTbl = new DataListClass[]
		{
			new DataListClass
			(
				0,		//id
				0,		//file_id

				0,		//晴リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//晴リムライト色
				10.0f,	//晴リムライトパワー
				0,		//曇リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//曇リムライト色
				10.0f,	//曇リムライトパワー
				0,		//雨リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//雨リムライト色
				10.0f,	//雨リムライトパワー
				0,		//晴アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//晴アンビエントライト色
				0,		//曇アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//曇アンビエントライト色
				0,		//雨アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//雨アンビエントライト色
				0,				//晴レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//晴レンズ配置座標
				"test",			//晴レンズマテリアルファイル名
				0,				//曇レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//曇レンズ配置座標
				"test",			//曇レンズマテリアルファイル名
				0,				//雨レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//雨レンズ配置座標
				"test",			//雨レンズマテリアルファイル名
				0,		//晴ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//晴ポストエフェクトフィルター色
				0,		//曇ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//曇ポストエフェクトフィルター色
				0,		//雨ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//雨ポストエフェクトフィルター色
				0,		//晴エフェクトフラグ
				 "test",		//晴エフェクトprefabファイル名
				0,		//曇エフェクトフラグ
				 "test",		//曇エフェクトprefabファイル名
				0,		//雨エフェクトフラグ
				 "test"		//雨エフェクトprefabファイル名
			),
			new DataListClass
			(
				1,		//id
				1,		//file_id

				0,		//晴リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//晴リムライト色
				10.0f,	//晴リムライトパワー
				0,		//曇リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//曇リムライト色
				10.0f,	//曇リムライトパワー
				0,		//雨リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//雨リムライト色
				10.0f,	//雨リムライトパワー
				0,		//晴アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//晴アンビエントライト色
				0,		//曇アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//曇アンビエントライト色
				0,		//雨アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//雨アンビエントライト色
				0,				//晴レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//晴レンズ配置座標
				"test",			//晴レンズマテリアルファイル名
				0,				//曇レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//曇レンズ配置座標
				"test",			//曇レンズマテリアルファイル名
				0,				//雨レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//雨レンズ配置座標
				"test",			//雨レンズマテリアルファイル名
				0,		//晴ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//晴ポストエフェクトフィルター色
				0,		//曇ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//曇ポストエフェクトフィルター色
				0,		//雨ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//雨ポストエフェクトフィルター色
				0,		//晴エフェクトフラグ
				 "test",		//晴エフェクトprefabファイル名
				0,		//曇エフェクトフラグ
				 "test",		//曇エフェクトprefabファイル名
				0,		//雨エフェクトフラグ
				 "test"		//雨エフェクトprefabファイル名
			),
			new DataListClass
			(
				2,		//id
				2,		//file_id

				0,		//晴リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//晴リムライト色
				10.0f,	//晴リムライトパワー
				0,		//曇リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//曇リムライト色
				10.0f,	//曇リムライトパワー
				0,		//雨リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//雨リムライト色
				10.0f,	//雨リムライトパワー
				0,		//晴アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//晴アンビエントライト色
				0,		//曇アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//曇アンビエントライト色
				0,		//雨アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//雨アンビエントライト色
				0,				//晴レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//晴レンズ配置座標
				"aaa",			//晴レンズマテリアルファイル名
				0,				//曇レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//曇レンズ配置座標
				"aaa",			//曇レンズマテリアルファイル名
				0,				//雨レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//雨レンズ配置座標
				"aaa",			//雨レンズマテリアルファイル名
				0,		//晴ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//晴ポストエフェクトフィルター色
				0,		//曇ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//曇ポストエフェクトフィルター色
				0,		//雨ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//雨ポストエフェクトフィルター色
				0,		//晴エフェクトフラグ
				 "bbb",		//晴エフェクトprefabファイル名
				0,		//曇エフェクトフラグ
				 "bbb",		//曇エフェクトprefabファイル名
				0,		//雨エフェクトフラグ
				 "bbb"		//雨エフェクトprefabファイル名
			),
			new DataListClass
			(
				3,		//id
				3,		//file_id

				0,		//晴リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//晴リムライト色
				10.0f,	//晴リムライトパワー
				0,		//曇リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//曇リムライト色
				10.0f,	//曇リムライトパワー
				0,		//雨リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//雨リムライト色
				10.0f,	//雨リムライトパワー
				0,		//晴アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//晴アンビエントライト色
				0,		//曇アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//曇アンビエントライト色
				0,		//雨アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//雨アンビエントライト色
				0,				//晴レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//晴レンズ配置座標
				"test",			//晴レンズマテリアルファイル名
				0,				//曇レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//曇レンズ配置座標
				"test",			//曇レンズマテリアルファイル名
				0,				//雨レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//雨レンズ配置座標
				"test",			//雨レンズマテリアルファイル名
				0,		//晴ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//晴ポストエフェクトフィルター色
				0,		//曇ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//曇ポストエフェクトフィルター色
				0,		//雨ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//雨ポストエフェクトフィルター色
				0,		//晴エフェクトフラグ
				 "test",		//晴エフェクトprefabファイル名
				0,		//曇エフェクトフラグ
				 "test",		//曇エフェクトprefabファイル名
				0,		//雨エフェクトフラグ
				 "test"		//雨エフェクトprefabファイル名
			),
			new DataListClass
			(
				4,		//id
				4,		//file_id

				0,		//晴リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//晴リムライト色
				10.0f,	//晴リムライトパワー
				0,		//曇リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//曇リムライト色
				10.0f,	//曇リムライトパワー
				0,		//雨リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//雨リムライト色
				10.0f,	//雨リムライトパワー
				0,		//晴アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//晴アンビエントライト色
				0,		//曇アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//曇アンビエントライト色
				0,		//雨アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//雨アンビエントライト色
				0,				//晴レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//晴レンズ配置座標
				"test",			//晴レンズマテリアルファイル名
				0,				//曇レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//曇レンズ配置座標
				"test",			//曇レンズマテリアルファイル名
				0,				//雨レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//雨レンズ配置座標
				"test",			//雨レンズマテリアルファイル名
				0,		//晴ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//晴ポストエフェクトフィルター色
				0,		//曇ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//曇ポストエフェクトフィルター色
				0,		//雨ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//雨ポストエフェクトフィルター色
				0,		//晴エフェクトフラグ
				 "test",		//晴エフェクトprefabファイル名
				0,		//曇エフェクトフラグ
				 "test",		//曇エフェクトprefabファイル名
				0,		//雨エフェクトフラグ
				 "test"		//雨エフェクトprefabファイル名
			),
			new DataListClass
			(
				5,		//id
				5,		//file_id

				0,		//晴リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//晴リムライト色
				10.0f,	//晴リムライトパワー
				0,		//曇リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//曇リムライト色
				10.0f,	//曇リムライトパワー
				0,		//雨リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//雨リムライト色
				10.0f,	//雨リムライトパワー
				0,		//晴アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//晴アンビエントライト色
				0,		//曇アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//曇アンビエントライト色
				0,		//雨アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//雨アンビエントライト色
				0,				//晴レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//晴レンズ配置座標
				"test",			//晴レンズマテリアルファイル名
				0,				//曇レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//曇レンズ配置座標
				"test",			//曇レンズマテリアルファイル名
				0,				//雨レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//雨レンズ配置座標
				"test",			//雨レンズマテリアルファイル名
				0,		//晴ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//晴ポストエフェクトフィルター色
				0,		//曇ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//曇ポストエフェクトフィルター色
				0,		//雨ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//雨ポストエフェクトフィルター色
				0,		//晴エフェクトフラグ
				 "test",		//晴エフェクトprefabファイル名
				0,		//曇エフェクトフラグ
				 "test",		//曇エフェクトprefabファイル名
				0,		//雨エフェクトフラグ
				 "test"		//雨エフェクトprefabファイル名
			),
			new DataListClass
			(
				6,		//id
				6,		//file_id

				0,		//晴リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//晴リムライト色
				10.0f,	//晴リムライトパワー
				0,		//曇リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//曇リムライト色
				10.0f,	//曇リムライトパワー
				0,		//雨リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//雨リムライト色
				10.0f,	//雨リムライトパワー
				0,		//晴アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//晴アンビエントライト色
				0,		//曇アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//曇アンビエントライト色
				0,		//雨アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//雨アンビエントライト色
				0,				//晴レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//晴レンズ配置座標
				"test",			//晴レンズマテリアルファイル名
				0,				//曇レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//曇レンズ配置座標
				"test",			//曇レンズマテリアルファイル名
				0,				//雨レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//雨レンズ配置座標
				"test",			//雨レンズマテリアルファイル名
				0,		//晴ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//晴ポストエフェクトフィルター色
				0,		//曇ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//曇ポストエフェクトフィルター色
				0,		//雨ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//雨ポストエフェクトフィルター色
				0,		//晴エフェクトフラグ
				 "test",		//晴エフェクトprefabファイル名
				0,		//曇エフェクトフラグ
				 "test",		//曇エフェクトprefabファイル名
				0,		//雨エフェクトフラグ
				 "test"		//雨エフェクトprefabファイル名
			),
			new DataListClass
			(
				7,		//id
				7,		//file_id

				0,		//晴リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//晴リムライト色
				10.0f,	//晴リムライトパワー
				0,		//曇リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//曇リムライト色
				10.0f,	//曇リムライトパワー
				0,		//雨リムライトフラグ
				new Color( ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), ( (float )0x80 / (float )0xff ), 1.0f ),		//雨リムライト色
				10.0f,	//雨リムライトパワー
				0,		//晴アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//晴アンビエントライト色
				0,		//曇アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//曇アンビエントライト色
				0,		//雨アンビエントライトフラグ
				new Color( ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), ( (float )0x00 / (float )0xff ), 1.0f ),		//雨アンビエントライト色
				0,				//晴レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//晴レンズ配置座標
				"test",			//晴レンズマテリアルファイル名
				0,				//曇レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//曇レンズ配置座標
				"test",			//曇レンズマテリアルファイル名
				0,				//雨レンズフラグ
				new Vector3( 90.0f, 90.0f, 90.0f),				//雨レンズ配置座標
				"test",			//雨レンズマテリアルファイル名
				0,		//晴ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//晴ポストエフェクトフィルター色
				0,		//曇ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//曇ポストエフェクトフィルター色
				0,		//雨ポストエフェクトフィルターフラグ
				new Color( ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), ( (float )0xff / (float )0xff ), 1.0f ),		//雨ポストエフェクトフィルター色
				0,		//晴エフェクトフラグ
				 "test",		//晴エフェクトprefabファイル名
				0,		//曇エフェクトフラグ
				 "test",		//曇エフェクトprefabファイル名
				0,		//雨エフェクトフラグ
				 "test"		//雨エフェクトprefabファイル名
			),
		};
	};
}
