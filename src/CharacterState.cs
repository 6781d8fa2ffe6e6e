using System;

/// <summary>
/// What a character is doing; Aniestados plays the matching clip and sound.
/// </summary>
[Serializable]
public enum CharacterState
{
	_Idle,
	_Run,
	_Jump,
	_Attack,
	_Recive,
	_Dead
}
