/*
 * Wraps a Unity Material, optionally built from one of three shader kinds, and caches the texture,
 * pass, colours and UV offset and scale applied to it. Each setter updates the material only when
 * the value changes. Without the constructor's shader flag no Material exists, and the setters
 * just record values in the fields. SetMaterialParam copies another instance's cached state onto
 * this one. A static lock shared by every instance guards creation and the two teardown paths.
 */
using UnityEngine;
using LanbeTix;

public class XeMaterial{
	public enum ShaderType{
		SpriteShader3Cg, 
		ChromaPack,
		SpriteAnimeShader3,
	}

	/// <summary>
	/// This may stay null for the object's whole life, so every method that touches it checks for
	/// null first.
	/// </summary>
	private Material material;					// マテリアル
	private ShaderType shadertype;				// シェーダのタイプ

	/// <summary>
	/// One lock serves all instances, so construction and teardown in any instance are serialized
	/// against each other; the setters do not take it.
	/// </summary>
	private static object lockobject = new object();

	// シェーダを取得する
	private static Shader GetShader( ShaderType a_shadertype ){
		// SpriteAnimeShader3 resolves to the same shader as SpriteShader3Cg, and any value outside
		// the three cases yields null.
		if( a_shadertype == ShaderType.SpriteShader3Cg ){
			return Shader.Find("SpriteShader3Cg");
		}else if( a_shadertype == ShaderType.ChromaPack ){
			return Shader.Find("ChromaPack/Cutout");
		}else if( a_shadertype == ShaderType.SpriteAnimeShader3 ){
			return Shader.Find("SpriteShader3Cg");
		}
		return null;
	}

	// シェーダのタイプを取得する
	public ShaderType GetShaderType(){
		return shadertype;
	}

	// テクスチャ
	private TextureChain  texture;

	// テクスチャのオフセット
	private Vector2 texture_offset = Vector2.zero;

	// テクスチャのスケール
	private Vector2 texture_scale = Vector2.one;

	// パス
	private int pass = -1;

	// 色のオフセット
	private Color color_offset = Color.white;

	// ベースカラー
	private Color color_base = Color.white;

	// コンストラクタ
	public XeMaterial( ShaderType a_shadertype , bool a_makeshader = false ){
		// 引数を保存
		shadertype = a_shadertype;

		// マテリアルを作る
		lock(lockobject){
			// With a_makeshader false no Material is created, and the instance only caches
			// parameters.
			if( a_makeshader ){
				Material setmaterial = material;
				if( setmaterial == null ){
					Shader setshader = GetShader( a_shadertype );
					setmaterial = new Material( setshader );
				}
				material = setmaterial;
			}
		}
	}

	// 削除
	public void Destroy(){
		lock(lockobject){
			if( material != null ){
				// The texture is detached before the material is destroyed, and nulling the field
				// makes a second Destroy do nothing.
				UnSetMainTexture();
				UnityEngine.GameObject.Destroy( material );
				material = null;
			}
		}
	}

	// リソースを開放する ※ デストラクタからしか呼ばれない
	public void DestroyFromDestructor(){
		lock(lockobject){
			if( material != null ){
				// This only drops the reference; Unity's Destroy is not called on this path.
				material = null;
			}
		}
	}

	// マテリアルのパラメータをセットする
	public void SetMaterialParam( XeMaterial a_material ){
		// The texture is always reassigned, while the four setters below skip values equal to the
		// ones already cached.
		SetMainTexture( a_material.texture );					// テクスチャのセット
		SetMaterialParam_BaseColor( ref a_material.color_base  );
		SetMaterialParam_OffsetColor( ref a_material.color_offset  );
		SetMaterialParam_MainTextureScale( ref a_material.texture_scale );
		SetMaterialParam_MainTextureOffset( ref  a_material.texture_offset );
	}

	// パスを変更する
	public void SetPass( int a_pass , bool a_must ){
		// pass starts at -1, so the first call with a non-negative pass always applies; a_must
		// forces SetPass even when the pass is unchanged.
		if( pass  != a_pass || a_must ){
			pass = a_pass;
			if( material != null ){
				material.SetPass( a_pass );
			}
		}
	}

	// テクスチャが同じかどうかを調べる
	public bool CompareMainTexture( XeMaterial a_material ){
		// Two instances with no texture compare as equal here.
		if( texture == a_material.texture ){
			return true;
		}
		return false;
	}

	// テクスチャをセットする
	public void SetMainTexture( TextureChain a_texture ){
		texture = a_texture;
		if( material != null ){
			material.SetTexture( "_MainTex" , TextureChain.GetTexture_2D( a_texture ) );
		}
	}

	// テクチャをはずす
	public void UnSetMainTexture(){
		if( material != null ){
			material.SetTexture( "_MainTex" , null  );
		}
		texture = null;
	}

	// メインテクスチャの描画したテクスチャを取得する
	public Texture2D GetTexture_2D(){
		return TextureChain.GetTexture_2D( texture );
	}

	// カラーオフセットを指定する
	public void SetMaterialParam_OffsetColor( ref Color a_color ){
		// The cache is updated even without a material, so a later call with the same colour is
		// skipped.
		if( color_offset != a_color ){
			color_offset = a_color;
			if( material != null ){
				 material.SetColor( "_OffsetColor" , color_offset );
			}
		}
	}

	// ベースカラーの指定
	public void SetMaterialParam_BaseColor( ref Color a_color ){
		if( color_base != a_color ){
			color_base = a_color;
			if( material != null ){
				 material.SetColor( "_Color" , color_base );
			}
		}		
	}

	// テクスチャのオフセットを指定する
	public void SetMaterialParam_MainTextureOffset( ref Vector2 a_offset ){
		if( texture_offset != a_offset ){
			texture_offset = a_offset;
			if( material != null ){
				 material.SetTextureOffset( "_MainTex" , texture_offset );
			}
		}
	}

	// テクスチャのスケールを指定する
	public void SetMaterialParam_MainTextureScale( ref Vector2 a_scale ){
		if( texture_scale != a_scale ){
			texture_scale = a_scale;
			if( material != null ){
				 material.SetTextureScale( "_MainTex" , texture_scale );
			}
		}
	}

	/// <summary>
	/// This acts on the TextureChain itself, not on the material, and does nothing when no texture
	/// is set.
	/// </summary>
	public void SetMaterialParam_MainTextureWrapMode( TextureWrapMode a_wrapmode ){
		if( texture != null ){
			texture.wrapMode = a_wrapmode;
		}
	}

	// 幅を取得する
	public float GetMaterialParam_MainTextureWidth(){
		// Returns 1 rather than 0 when there is no texture; for example, 32 divided by this gives
		// 32 instead of infinity.
		if( texture != null ){
			return texture.width;
		}
		return 1f;
	}
	// 高さを取得する
	public float GetMaterialParam_MainTextureHeight(){
		if( texture != null ){
			return texture.height;
		}
		return 1f;
	}
	// フィルタモードの設定
	public void SetMaterialParam_MainTextureFilterMode( FilterMode a_filtermode ){
		if( texture != null ){		
			texture.filterMode = a_filtermode;
		}
	}
}
