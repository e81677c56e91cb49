/*
 * A ScrollRect subclass that adds no members, so it behaves as ScrollRect does.
 */
using UnityEngine.UI;

public class ScrollRect_SetSpeed : ScrollRect
{
}
