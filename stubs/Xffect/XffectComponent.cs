// Stand-in for the Xffect effect component: keeps the scale it is given and draws nothing.
using UnityEngine;

namespace Xft
{
	public class XffectComponent : MonoBehaviour
	{
		public Vector2 scale;

		public void SetScale(Vector2 scale, string eflName) => this.scale = scale;
	}
}
