/*
 * Collects named layout assets into one DataReferenceItem, loads them and holds a reference on
 * them. Names are added through the AddLoad methods before StartLoad. UpdateLoad is then polled
 * until it returns true, and StartReference and EndReference bracket use of the data.
 * LoadAndReference wraps the start, the poll and the reference in one per-frame call.
 */
using UnityEngine;
public class VillageTextureAssetLoader {
  private DataReferenceItem m_DataReferenceItem;
  // State.
  private int m_Step;

  public VillageTextureAssetLoader(string ref_source_name) {
    this.m_DataReferenceItem = new DataReferenceItem(ref_source_name);
  }

  /*
   * TemplateItemの新しい方法のロードはこちらを使用してください.
   */
  public void AddLoadLayoutViewTemplateItem(string name) {
    this.m_DataReferenceItem.Add(name, DataReferenceItem.Type.Resource_ViewTemplateItem);
  }

  public void AddLoadLayoutTexture(string name) {
    this.m_DataReferenceItem.Add(name, DataReferenceItem.Type.AssetBundle_Texture);
  }

  public void AddLoadLayoutUvList(string name) {
    this.m_DataReferenceItem.Add(name, DataReferenceItem.Type.AssetBundle_UvListFile);
  }

  public void AddLoadFlashTexture(string name) {
    this.m_DataReferenceItem.Add(name, DataReferenceItem.Type.AssetBundle_FlashTexture);
  }

  /**
   * テクスチャのロードを開始する.
   * ロードの完了状態は、UpdateLoadで確認してください.
   */
  public void StartLoad() {
    this.m_DataReferenceItem.LoadAssetBundle_Start();
  }

  /**
   * ロード状態の更新
   */
  public bool UpdateLoad() {
    return this.m_DataReferenceItem.LoadAssetBundle_Update();
  }

  /**
   * ロードしたテクスチャの参照カウンターをインクリメントする.
   */
  public void StartReference() {
    DataReferenceCounter.StartReference(this.m_DataReferenceItem);
  }

  /**
   * ロードしたテクスチャの参照カウンターをデクリメントする.
   */
  public void EndReference() {
    DataReferenceCounter.EndReference(this.m_DataReferenceItem);
  }

  public void Unload() {
    // Acts through the shared counter on all unreferenced VillageDefault data, not only this
    // loader's items.
    DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, false);
  }

  public bool LoadAndReference() {
    bool b = false;
    // Returns true only on the frame the load completes, then resets to step 0, so a further call
    // starts a new load.
    if (this.m_Step == 0) {
      this.StartLoad();
      this.m_Step++;
    }else if (this.m_Step == 1) {
      if (this.UpdateLoad()) {
        this.StartReference();
        this.m_Step = 0;
        b = true;
      }
    }
    return b;
  }  
}  
