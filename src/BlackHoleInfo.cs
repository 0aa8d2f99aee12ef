/*
 * Runs the black-hole target: on enable the hole tweens from scale 0 to 7, and each bullet
 * entering its trigger is pooled and shrinks three child layers by a fixed step until the inner
 * Black layer reaches its target size. SetInput stops any regrowth tweens and stamps the time;
 * ScaleBig, while the hole is not yet beaten, tweens the layers back to 1 over the time elapsed
 * since that stamp. On success the layers are hidden, the level is marked ended and the remaining
 * bullets are pooled. Timed coroutines then play the blast, shake and diamond reward before
 * running the callback given to SetCall. OnDisable resets the scales so the next enable grows
 * again from zero.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;
//关卡配置类（黑洞）
public class BlackHoleInfo : MonoBehaviour
{
	/// <summary>
	/// Invoked with a null check after the diamond reward, so it may be left unset.
	/// </summary>
	private Action CallBack;
	private float InitSize = 7f;
	private readonly float SparksTargetSize;
	private float SparksSingeScale;
	private readonly float WaiTargetSize = 0.25f;
	private float WaiSingeScale;
	private readonly float BlackTargetSize = 0.42f;
	private float BlackSingeScale;
	private readonly float TargetTotal = 100;
	private GameObject SuccessEffect;
	private float InputTime;
	/// <summary>
	/// Seconds between SetInput and ScaleBig, reused as the regrowth tween duration.
	/// </summary>
	private float costTime;
	public bool IsSuccess;
	private Transform BlackParent;
	private Transform Sparks;
	private Transform Wai;
	private Transform Black;

	/// <summary>
	/// Keeps the fracture sound to once per enable.
	/// </summary>
	private bool IsPlayedAudio;
	void Awake()
	{
		BlackParent = transform.Find("heidong_gai");
		Sparks = BlackParent.transform.Find("Sparks");
		Wai = BlackParent.transform.Find("Wai");
		Black = BlackParent.transform.Find("Black");
		SuccessEffect = BlackParent.transform.Find("Effect_24").gameObject;
	}

	private void InitBlack()
	{
		// The parent starts at zero so InitBlackEffect's tween on the next enable grows it from
		// nothing.
		BlackParent.transform.localScale = Vector3.zero;

		Sparks.transform.localScale = Vector3.one;
		Wai.transform.localScale = Vector3.one;
		Black.transform.localScale = Vector3.one;
		Sparks.gameObject.SetActive(true);
		Wai.gameObject.SetActive(true);
		Black.gameObject.SetActive(true);
	}

	private void InitBlackEffect()
	{
		BlackParent.DOScale(InitSize, 1);
	}
	private void OnEnable()
	{
		IsPlayedAudio = false;
		IsSuccess = false;
		InitBlackEffect();
		GetScaleValue();
	}

	private void Update()
	{

	}

	public void SetCall(Action call)
	{
		CallBack = call;
	}

	private void OnDisable()
	{
		InitBlack();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Bullet")
		{
			// The bullet pooling and shrinking run only before success; Success() still runs
			// afterwards, but its own guard makes it do nothing.
			if (!IsSuccess)
			{
				SingtonTemplet<GameObjectPoolManager>.Instance.RemoveGameObject(PoolConfig.R_BullePool, other.gameObject);
				ScaleDeal(Sparks, Sparks.localScale.x - SparksSingeScale);
				ScaleDeal(Wai, Wai.localScale.x - WaiSingeScale);
				ScaleDeal(Black, Black.localScale.x - BlackSingeScale);
			}
			Success();
		}

	}

	/// <summary>
	/// Each step spreads the distance from 1 to a target over 100 hits; e.g. Black shrinks by (1 -
	/// 0.42) / 100 = 0.0058 per hit, so about 100 hits end the level.
	/// </summary>
	private void GetScaleValue()
	{
		SparksSingeScale = (1 - SparksTargetSize) / TargetTotal;
		WaiSingeScale = (1 - WaiTargetSize) / TargetTotal;
		BlackSingeScale = (1 - BlackTargetSize) / TargetTotal;
	}

	public void SetInput()
	{
		InputTime = Time.realtimeSinceStartup;
		DoPause();

	}

	public void ScaleBig()
	{
		if (!IsSuccess)
		{
			costTime = Time.realtimeSinceStartup - InputTime;
			DoScale();
		}
	}

	private void Success()
	{
		if (!IsSuccess)
		{
			// Black must be between 0.52 and 0.62; with the 0.0058 step this first holds at hit
			// 66, when Black is about 0.617.
			if (Black.localScale.x - BlackTargetSize > 0.1f && Black.localScale.x - BlackTargetSize < 0.2f && !IsPlayedAudio)
			{
				AudioManager.PlayAudioEffectB(AudioConfig.BlackFracture);
				IsPlayedAudio = true;
			}
			if (Black.localScale.x <= BlackTargetSize)
			{
				// Setting IsSuccess stops further bullet handling here and stops ScaleBig from
				// regrowing the layers.
				IsSuccess = true;
				Sparks.gameObject.SetActive(false);
				Wai.gameObject.SetActive(false);
				Black.gameObject.SetActive(false);
				SingtonTemplet<LevelModel>.Instance.levelManager.IsEnd = true;
				Camera.main.GetComponent<CameraFlow>().CameraFastView(false);
				SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_BullePool);
				SingtonTemplet<LevelModel>.Instance.levelManager.HideWeaponEffect();
				ShowSuccessEffect();
				StartCoroutine(WaitPlayDiamondEffect());


			}
		}
	}

	IEnumerator WaitTime()
	{

		yield return new WaitForSeconds(2.3f);
		CallBack?.Invoke();

	}

	private void ScaleDeal(Transform layer, float scale)
	{
		// Z is set to 0 rather than kept; DoScale's DOScale(1) later restores all three axes to 1.
		layer.localScale = new Vector3(scale, scale, 0);
	}

	private void DoScale()
	{
		// A longer gap between SetInput and ScaleBig gives a slower regrowth.
		Sparks.DOScale(1, costTime);
		Wai.DOScale(1, costTime);
		Black.DOScale(1, costTime);
	}

	private void DoPause()
	{
		// The grow tweens are dropped, as ScaleBig starts new ones on release.
		Sparks.DOKill();
		Wai.DOKill();
		Black.DOKill();
	}

	private void ShowSuccessEffect()
	{
		StartCoroutine(WaitAudio());
		SuccessEffect.SetActive(true);
		StartCoroutine(WaitSuccessEffectEnd());
	}

	IEnumerator WaitAudio()
	{
		yield return new WaitForSeconds(0.5f);
		AudioManager.PlayAudioEffectA(AudioConfig.BlackBlast);
		SingtonTemplet<LevelModel>.Instance.levelManager.MobileVibrate(500);
	}
	IEnumerator WaitSuccessEffectEnd()
	{
		// Waits for the particle system's own length before hiding it.
		yield return new WaitForSeconds(ParticleManager.ParticleSystemLength(SuccessEffect.transform));
		SuccessEffect.SetActive(false);
	}

	IEnumerator WaitPlayDiamondEffect()
	{
		yield return new WaitForSeconds(0.5f);
		SingtonTemplet<LevelModel>.Instance.levelManager.ShowCameraShake(null, 2);
		SingtonTemplet<LevelModel>.Instance.levelManager.CreateLittleDiamond(
		SingtonTemplet<LevelModel>.Instance.GetTotalLevelInfo().GoldAward, transform.position, 4f, 0.15f
		, 0.5f, 1f);
		// The callback runs 0.5 s after success, right after the diamonds are created, not after
		// the blast effect ends.
		CallBack?.Invoke();

	}

}
