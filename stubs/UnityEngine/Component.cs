// Stand-in for Unity's Component (the engine is not here): a part of a GameObject.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GO;

		public GameObject gameObject { get { return m_GO; } }
		public Transform transform { get { return m_GO.transform; } }
		public string tag { get { return m_GO.tag; } set { m_GO.tag = value; } }

		public T GetComponent<T>()
		{
			return m_GO.GetComponent<T>();
		}
	}
}
