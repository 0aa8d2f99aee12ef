/*
 * Shows a pooled ring-hit particle effect at the ring's near edge (centre z minus radius, height
 * 0.3) in the given colour, then returns itself to its pool after the particle system's length.
 */
using UnityEngine;
using System.Collections;
public class CycleHitInfo : MonoBehaviour
{
	public void SetInfo(GameObject obj, Color color)
	{
		SetPos();
		ParticleManager.ParticleSystemColor(transform, color);
		this.gameObject.SetActive(true);
		StartCoroutine(WaitEffectEnd());
	}

	private void SetPos()
	{
		transform.position = new Vector3(SingtonTemplet<LevelModel>.Instance.Center.x, 0.3f, SingtonTemplet<LevelModel>.Instance.Center.z - SingtonTemplet<LevelModel>.Instance.GetCurR());
	}

	IEnumerator WaitEffectEnd()
	{
		yield return new WaitForSeconds(ParticleManager.ParticleSystemLength(transform));
		SingtonTemplet<GameObjectPoolManager>.Instance.RemoveGameObject(PoolConfig.R_CycleHitPool, this.gameObject);
	}
}
