/*
 * Text here only stores its string and draws nothing, unlike Unity's UI Text.
 */
namespace UnityEngine.UI;

public class Text : MonoBehaviour
{
    public string text;
}
