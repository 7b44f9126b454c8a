/*
 * A label shown instead of a slider's value while the value lies in [min, max).
 */
public class LabelOverride
{
	public float overrideValMin;
	public float overrideValMax;
	public string overrideLabel = string.Empty;
}
