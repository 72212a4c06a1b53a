/// <summary>
/// Options the menu saves: banner colour index and both volume slider values.
/// </summary>
public class OptionsData {

	public int numMaterial;
	public float musicVol;
	public float effectsVol;
}
