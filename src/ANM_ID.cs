/// <summary>
/// Animation indices of the UI_Field sprite sheet (Prefabs/UI/UI_Field/UI_Field) not named in the
/// files that play them.
/// </summary>
public enum ANM_ID
{
	Anm_Icon_Device_disable = 31,
	Anm_Icon_Device_enable = 32,
	Anm_Icon_Device_Push = 33,
}
