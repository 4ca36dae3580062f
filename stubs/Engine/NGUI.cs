// Stand-in for the NGUI toolkit's widgets that the game sets: not NGUI. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
	public float alpha = 1;
}

public class UIInput : MonoBehaviour
{
	public string value = "";
	public string text { get { return value; } set { this.value = value; } }
}
