/*
 * Drives a character's legacy Animation clips and its single AudioSource from a CharacterState
 * value that Photon keeps in step across the network. Awake sets per-character clip speeds. Each
 * Update then does four things in order: it raycasts down to pick the surface, chooses and plays
 * sounds for the current state, moves state on when clips finish, and cross-fades the clip that
 * matches the state. Once the death clip is playing, Update returns before any later cross-fade.
 * The bol_Walksound latch stops the looping step sound from being restarted every frame; the idle
 * branch, PlayHurts and PlayAttack clear it.
 */
using System;
using UnityEngine;

[Serializable]
public class Aniestados : MonoBehaviour
{
	public PhotonView PV;

	public Transform mytransform;

	public bool PlayerWoman;

	public bool PlayerMen;

	public bool PlayerMonster;

	public bool Attack_bool;

	public GameObject joys;

	/// <summary>
	/// Set from the tag of the surface under the character; it picks audioHardSteps over
	/// audioSteps.
	/// </summary>
	public bool ensuelo;

	public AudioClip audioSteps;

	public AudioClip audioHardSteps;

	public AudioClip audioDeath;

	public AudioClip audioHurt;

	public AudioClip audioAttack;

	public AnimationClip Player_Run;

	public AnimationClip Player_Idle;

	public AnimationClip Player_Attack;

	public AnimationClip Player_Jump;

	public AnimationClip Player_Dead;

	public AnimationClip Player_Recive;

	private Animation _animation;

	/// <summary>
	/// Written locally by the owner and overwritten from the stream on remote copies, so only this
	/// value is shared; muerto and the other flags stay local.
	/// </summary>
	public CharacterState _characterState;

	/// <summary>
	/// Latched once by PlayDead and never cleared here; it blocks step and hurt sounds afterwards.
	/// </summary>
	public bool muerto;

	public bool bol_Walksound;

	public Aniestados aniestados;

	public bool manbool;

	public bool womanbool;

	/// <summary>
	/// Caches components, then scales clip playback rates by character type. If more than one type
	/// flag is set, the later block wins for shared clips; the woman block leaves Player_Dead at
	/// its default speed.
	/// </summary>
	public virtual void Awake()
	{
		mytransform = (Transform)GetComponent(typeof(Transform));
		PV = (PhotonView)gameObject.GetComponent(typeof(PhotonView));
		aniestados = (Aniestados)GetComponent(typeof(Aniestados));
		_animation = (Animation)GetComponent(typeof(Animation));
		if (PlayerWoman)
		{
			GetComponent<Animation>()["Player_Idle"].speed = 1.1f;
			GetComponent<Animation>()["Player_Run"].speed = 2f;
			GetComponent<Animation>()["Player_Attack"].speed = 3.7f;
			GetComponent<Animation>()["Player_Jump"].speed = 3.1f;
			GetComponent<Animation>()["Player_Recive"].speed = 2f;
		}
		if (PlayerMen)
		{
			GetComponent<Animation>()["Player_Idle"].speed = 1.6f;
			GetComponent<Animation>()["Player_Run"].speed = 4.12f;
			GetComponent<Animation>()["Player_Attack"].speed = 3.9f;
			GetComponent<Animation>()["Player_Jump"].speed = 2.1f;
			GetComponent<Animation>()["Player_Recive"].speed = 2f;
			GetComponent<Animation>()["Player_Dead"].speed = 2f;
		}
		if (PlayerMonster)
		{
			GetComponent<Animation>()["Player_Idle"].speed = 1.3f;
			GetComponent<Animation>()["Player_Run"].speed = 4.12f;
			GetComponent<Animation>()["Player_Attack"].speed = 3f;
			GetComponent<Animation>()["Player_Jump"].speed = 2.6f;
			GetComponent<Animation>()["Player_Recive"].speed = 2f;
			GetComponent<Animation>()["Player_Dead"].speed = 2f;
		}
	}

	/// <summary>
	/// Starts the looping step sound only once per latch. For SkinPlayer 1 or 2 the clip follows
	/// ensuelo at start; for 3 it always starts audioSteps and Update swaps the clip each frame.
	/// </summary>
	public virtual void Playsteps()
	{
		if (!muerto && !GetComponent<Animation>().IsPlaying("Player_Recive") && !GetComponent<Animation>().IsPlaying("Player_Attack") && !bol_Walksound)
		{
			bol_Walksound = true;
			if (PlayerRespawm.SkinPlayer == 1 || PlayerRespawm.SkinPlayer == 2)
			{
				if (!ensuelo)
				{
					GetComponent<AudioSource>().loop = true;
					GetComponent<AudioSource>().clip = audioSteps;
					GetComponent<AudioSource>().Play();
				}
				if (ensuelo)
				{
					GetComponent<AudioSource>().loop = true;
					GetComponent<AudioSource>().clip = audioHardSteps;
					GetComponent<AudioSource>().Play();
				}
			}
			if (PlayerRespawm.SkinPlayer == 3)
			{
				GetComponent<AudioSource>().loop = true;
				GetComponent<AudioSource>().clip = audioSteps;
				GetComponent<AudioSource>().Play();
			}
		}
	}

	/// <summary>
	/// Plays the death sound once, because muerto is set before playing and checked on entry.
	/// </summary>
	public virtual void PlayDead()
	{
		if (!muerto)
		{
			muerto = true;
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().clip = audioDeath;
			GetComponent<AudioSource>().Play();
		}
	}

	/// <summary>
	/// sonando is read before the clip is reassigned, so a hurt sound already in progress is left
	/// running instead of restarting each frame.
	/// </summary>
	public virtual void PlayHurts()
	{
		if (!muerto)
		{
			bol_Walksound = false;
			bool sonando = GetComponent<AudioSource>().isPlaying && GetComponent<AudioSource>().clip == audioHurt;
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().clip = audioHurt;
			// The hurt sound only starts while the Recive clip is in its first fifth, and is not
			// restarted while it still sounds.
			if (!(GetComponent<Animation>()["Player_Recive"].normalizedTime >= 0.2f) && !muerto && !sonando)
			{
				GetComponent<AudioSource>().Play();
			}
		}
	}

	/// <summary>
	/// Like PlayHurts but without the muerto check. For example, at normalizedTime 0.15 with no
	/// attack sound playing it plays; at 0.25 it only assigns the clip.
	/// </summary>
	public virtual void PlayAttack()
	{
		bol_Walksound = false;
		bool sonando = GetComponent<AudioSource>().isPlaying && GetComponent<AudioSource>().clip == audioAttack;
		GetComponent<AudioSource>().loop = false;
		GetComponent<AudioSource>().clip = audioAttack;
		if (!(GetComponent<Animation>()["Player_Attack"].normalizedTime >= 0.2f) && !sonando)
		{
			GetComponent<AudioSource>().Play();
		}
	}

	public virtual void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if (stream.isWriting)
		{
			stream.SendNext(_characterState);
		}
		else
		{
			_characterState = (CharacterState)stream.ReceiveNext();
		}
	}

	/// <summary>
	/// Attack_bool blocks a second run while one waits. It waits 0.7 s for womanbool or the clip
	/// length for manbool, both in turn if both are set, and none if neither is, so the flag clears
	/// the same frame.
	/// </summary>
	public virtual System.Collections.IEnumerator Atack_Ani()
	{
		if (!Attack_bool)
		{
			Attack_bool = true;
			GetComponent<Animation>().CrossFade("Player_Attack");
			if (womanbool)
			{
				yield return new WaitForSeconds(0.7f);
			}
			if (manbool)
			{
				yield return new WaitForSeconds(Player_Attack.length);
			}
			Attack_bool = false;
		}
	}

	public virtual void JumpToIdle()
	{
		if (_characterState == CharacterState._Jump)
		{
			_characterState = CharacterState._Idle;
		}
	}

	public virtual void idleSInRun()
	{
		if (!GetComponent<Animation>().IsPlaying("Player_Run"))
		{
			_characterState = CharacterState._Idle;
		}
	}

	public virtual void Update()
	{
		if (PlayerRespawm.SkinPlayer == 3 && bol_Walksound)
		{
			if (!ensuelo)
			{
				GetComponent<AudioSource>().clip = audioSteps;
				if (!GetComponent<AudioSource>().isPlaying)
				{
					GetComponent<AudioSource>().Play();
				}
			}
			if (ensuelo)
			{
				GetComponent<AudioSource>().clip = audioHardSteps;
				if (!GetComponent<AudioSource>().isPlaying)
				{
					GetComponent<AudioSource>().Play();
				}
			}
		}
		// Physics.Raycast with no maxDistance casts an unlimited ray, so the 0.5 scale only sets
		// the drawn debug length.
		Vector3 down = mytransform.TransformDirection(Vector3.down) * 0.5f;
		Debug.DrawRay(mytransform.position, down, Color.white);
		RaycastHit hit = default(RaycastHit);
		if (Physics.Raycast(mytransform.position, down, out hit))
		{
			// Hits with any other tag leave ensuelo as it was.
			if (hit.transform.tag == "Pared")
			{
				ensuelo = true;
			}
			else if (hit.transform.tag == "Terreno")
			{
				ensuelo = false;
			}
		}
		// A hurt character that has died moves to Dead in the same frame, so the checks below see
		// Dead.
		if (_characterState == CharacterState._Recive && muerto)
		{
			_characterState = CharacterState._Dead;
		}
		if (_characterState == CharacterState._Run)
		{
			Playsteps();
			Debug.Log("Corriendo ANi");
		}
		// Idle silences audio unless an attack clip is still playing, and clears the latch so the
		// next Run restarts the steps.
		if (_characterState == CharacterState._Idle && !GetComponent<Animation>().IsPlaying("Player_Attack"))
		{
			GetComponent<AudioSource>().Stop();
			bol_Walksound = false;
			Debug.Log("Detenido sound");
		}
		if (_characterState == CharacterState._Dead)
		{
			PlayDead();
		}
		if (_characterState == CharacterState._Recive)
		{
			StartCoroutine("PlayHurts");
		}
		if (_characterState == CharacterState._Attack)
		{
			StartCoroutine("PlayAttack");
		}
		if (_characterState == CharacterState._Dead && !GetComponent<Animation>().IsPlaying("Player_Dead"))
		{
			GetComponent<Animation>().CrossFade("Player_Dead");
		}
		// From here on nothing may cross-fade over the death clip.
		if (GetComponent<Animation>().IsPlaying("Player_Dead"))
		{
			return;
		}
		if (_characterState == CharacterState._Recive)
		{
			GetComponent<Animation>().CrossFade("Player_Recive");
		}
		// Once Recive passes 0.9 of its length, for example at 0.95, state returns to Idle; on the
		// owning copy the joystick's corriendobol is also cleared.
		if (_characterState == CharacterState._Recive && !(GetComponent<Animation>()["Player_Recive"].normalizedTime <= 0.9f))
		{
			_characterState = CharacterState._Idle;
			if (PV.isMine)
			{
				((Joystick)joys.GetComponent(typeof(Joystick))).corriendobol = false;
			}
		}
		// Idle lets a jump finish past 0.95 and an attack past 0.9 before fading to idle; the Run
		// branch below cuts an attack earlier, at 0.7.
		if (_characterState == CharacterState._Idle)
		{
			if (!GetComponent<Animation>().IsPlaying("Player_Jump"))
			{
				if (!GetComponent<Animation>().IsPlaying("Player_Attack"))
				{
					GetComponent<Animation>().CrossFade("Player_Idle");
				}
				else if (GetComponent<Animation>().IsPlaying("Player_Attack") && _characterState == CharacterState._Idle && !(GetComponent<Animation>()["Player_Attack"].normalizedTime <= 0.9f))
				{
					GetComponent<Animation>().CrossFade("Player_Idle");
				}
			}
			else if (GetComponent<Animation>().IsPlaying("Player_Jump") && !(GetComponent<Animation>()["Player_Jump"].normalizedTime <= 0.95f))
			{
				GetComponent<Animation>().CrossFade("Player_Idle");
			}
		}
		if (_characterState == CharacterState._Run)
		{
			if (!GetComponent<Animation>().IsPlaying("Player_Jump"))
			{
				if (!GetComponent<Animation>().IsPlaying("Player_Attack"))
				{
					GetComponent<Animation>().CrossFade("Player_Run");
				}
				else if (GetComponent<Animation>().IsPlaying("Player_Attack") && _characterState == CharacterState._Run && !(GetComponent<Animation>()["Player_Attack"].normalizedTime <= 0.7f))
				{
					GetComponent<Animation>().CrossFade("Player_Run");
				}
			}
			else if (GetComponent<Animation>().IsPlaying("Player_Jump") && !(GetComponent<Animation>()["Player_Jump"].normalizedTime <= 0.95f))
			{
				GetComponent<Animation>().CrossFade("Player_Run");
			}
		}
		// These restart their clip only when it isn't already playing, so holding the state
		// doesn't reset the clip each frame.
		if (_characterState == CharacterState._Attack && !GetComponent<Animation>().IsPlaying("Player_Attack"))
		{
			GetComponent<Animation>().CrossFade("Player_Attack");
		}
		if (_characterState == CharacterState._Jump && !GetComponent<Animation>().IsPlaying("Player_Jump"))
		{
			GetComponent<Animation>().CrossFade("Player_Jump");
		}
	}

	public virtual void Main()
	{
	}
}
