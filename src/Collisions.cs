/*
 * Raycast helpers. They build rays from screen points through Camera.main, run layer-masked
 * physics raycasts, or test each collider in a given list and keep the nearest hit.
 * Screen2ModelHitTest climbs from the hit object up through its parents to find a Model component.
 * Every helper returns null on a miss and leaves retHit as a default RaycastHit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Collisions {

    public Collisions() {
    }

    //--------------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------------
    // スクリーン座標からモデルを見つける(無かったら null )
    public static Model Screen2ModelHitTest( out RaycastHit retHit, Vector2 screenPos )
    {
        // The walk starts at the object that was hit and goes up through its ancestors, returning
        // the first Model found. It returns null if nothing was hit or no ancestor has a Model.
        Model model = null;
        GameObject hit_obj = Collisions.Screen2HitTest(out retHit, screenPos);
        while(hit_obj != null){
            model = hit_obj.GetComponent<Model>();
            if(model != null){
                break;
            }
            if(hit_obj.transform.parent != null){
                hit_obj = hit_obj.transform.parent.gameObject;
            }else{
                break;
            }
        }
        return model;
    }
    
    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// スクリーン座標とシーン内の全ゲームオブジェクトで、
    /// 衝突判定を行い、一番近くの衝突オブジェクトを戻り値で返す。
    /// </summary>
    /// <param name='retHit'>戻り値</param>
    /// <param name='screenPos'></param>
    /// <exception cref="System.NullReferenceException">"引数にnullが指定された場合"</exception>
    /// <returns>最も近いゲームオブジェクト RayCastHitの値を使いたい時などは、Colliderを直接でなく、gameObjectから、.colliderを指定しなくてはならない。</returns>
    public static GameObject Screen2HitTest( out RaycastHit retHit, Vector2 screenPos )
    {
        // Camera.main must exist, because the ray comes from the main camera. The infinite length
        // lets hits at any distance count.
        Ray ray = Camera.main.ScreenPointToRay( screenPos );
        // レイの長さ
        return HitTestAll(out retHit, ray , float.PositiveInfinity);
    }
    
    
    public static GameObject HitTestBitLayer( out RaycastHit retHit, Ray testRay, float length, int layer ){

        // retHit is given a default value because an out parameter must be assigned even when the
        // ray misses.
        retHit = new RaycastHit();
        GameObject retObj = null;
        
        RaycastHit hit;
        if( Physics.Raycast(testRay, out hit, length, layer )){
            retObj = hit.collider.gameObject ;
            retHit = hit;
        }
        return retObj;
    }

    public static GameObject HitTestAll( out RaycastHit retHit, Ray testRay, float length ){

        // The layer argument is a bit mask, and -1 has every bit set, so all layers are tested.
        int layer = -1;
        return HitTestBitLayer(out retHit, testRay, length, layer );
    }

    /// <summary>
    /// 1レイヤ地面を判定
    /// </summary>
    public static GameObject HitTestChkLayer( out RaycastHit retHit, Ray testRay, float length, int layer1 ){

        // This turns a layer index into a one-bit mask; for example, layer 8 becomes 256.
        int layer = 1 << (layer1);
        return HitTestBitLayer(out retHit, testRay, length, layer );
    }



    /// <summary>
    /// スクリーン座標とリスト条件で、
    /// 衝突判定を行い、一番近くの衝突オブジェクトを戻り値で返す。
    /// </summary>
    /// <param name='retHit'>戻り値</param>
    /// <param name='list'>衝突判定を行いたいリスト</param>
    /// <param name='screenPos'></param>
    /// <exception cref="System.NullReferenceException">"引数にnullが指定された場合"</exception>
    /// <returns>最も近いゲームオブジェクト RayCastHitの値を使いたい時などは、Colliderを直接でなく、gameObjectから、.colliderを指定しなくてはならない。</returns>
    public static GameObject Screen2HitTest( out RaycastHit retHit, IList<GameObject> list, Vector2 screenPos )
    {
        // Only objects in the list are tested, not the whole scene.
        Ray ray = Camera.main.ScreenPointToRay( screenPos );
        // レイの長さ
        return HitTest(out retHit, list, ray, float.PositiveInfinity);
    }

    //--------------------------------------------------------------------------------------------
    /// <summary>
    /// レイとリスト条件で、
    /// 衝突判定を行い、一番近くの衝突オブジェクトを戻り値で返す。
    /// </summary>
    /// <param name='retHit'>戻り値</param>
    /// <param name='list'>衝突判定を行いたいリスト</param>
    /// <param name='testRay'></param>
    /// <param name='length'></param>
    /// <exception cref="System.NullReferenceException">"引数にnullが指定された場合"</exception>
    /// <returns>最も近いゲームオブジェクト RayCastHitの値を使いたい時などは、Colliderを直接でなく、gameObjectから、.colliderを指定しなくてはならない。</returns>
    public static GameObject HitTest( out RaycastHit retHit, IList<GameObject> list, Ray testRay, float length)
    {
        retHit = new RaycastHit();
        GameObject retObj = null;
        float retDistance = float.PositiveInfinity;

        int cnt = 0;
        foreach (GameObject gameObject in list) {
            // 検査
            RaycastHit tentativeHit;
            Collider targetCollider = gameObject.GetComponent<Collider>();
            // Objects without a Collider are skipped. A hit replaces the current best only if it
            // is strictly closer, so on equal distances the earlier list entry wins. An empty list
            // returns null.
            if (targetCollider != null && targetCollider.Raycast(testRay, out tentativeHit, length) && (tentativeHit.distance < retDistance)) {
                retHit = tentativeHit;
                retDistance = tentativeHit.distance;
                retObj = gameObject;
            }
            cnt ++;
        }

        return retObj;
    }
}
