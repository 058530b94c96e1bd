/*
 * Shows a row of bullet icons and a circular reload indicator. SetInfo grows a pool of bullet
 * objects by cloning firstBullet, shifting each clone by offset, then shows the first total of
 * them: icons below count get the second material and the rest get the first. Reload shows the
 * fill indicator and hides every bullet once the fill reaches 1. SetInfo hides the indicator
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

public class AmmoInfo : MonoBehaviour {

    public Material[] bulletMaterials;
    public Vector3 offset = Vector3.right * 0.3f;
    public GameObject firstBullet;
    public CircleFillMesh reload;

    private List<GameObject> _bullets = new List<GameObject>();

    public void Reload(float value) {
        this.reload.gameObject.SetActive(true);
        this.reload.fill = value;
        // Exact comparison, so the bullets are hidden only when the fill is exactly 1.
        if (value == 1) {
            for (int i = 0; i < this._bullets.Count; i++) {
                this._bullets[i].SetActive(false);
            }
        }
    }

    public void SetInfo (int count, int total) {
        this.reload.gameObject.SetActive(false);
        // With one round or none, the whole row is hidden, including firstBullet even if it never
        // joined the pool.
        if (total <= 1) {
            for (int i = 0; i < this._bullets.Count; i++) {
                this._bullets[i].SetActive(false);
            }
            this.firstBullet.gameObject.SetActive(false);
        } else {
            // firstBullet becomes pool entry 0, and each clone is placed relative to it. The clone
            // added when the pool holds 3 sits at firstBullet's position plus 3 * offset.
            if (this._bullets.Count == 0) {
                this._bullets.Add(this.firstBullet);
            }
            while (this._bullets.Count < total) {
                GameObject instance = GameObject.Instantiate(this.firstBullet) as GameObject;
                instance.transform.parent = this.firstBullet.transform.parent;
                instance.transform.localScale = this.firstBullet.transform.localScale;
                instance.transform.localPosition = this.firstBullet.transform.localPosition + this._bullets.Count * this.offset;
                this._bullets.Add(instance);
            }
            for (int i = 0; i < this._bullets.Count; i++) {
                if (i >= total) {
                    this._bullets[i].SetActive(false);
                } else {
                    this._bullets[i].SetActive(true);
                    this._bullets[i].renderer.sharedMaterial = this.bulletMaterials[i >= count ? 0 : 1];
                }
            }
        }
    }
}
