using System.Collections;
using UnityEngine;

// The talk of the second question: ConvoSub1's lines and steps, started by StartConvoSub2. When
// both sit on one bridge object, each answers only its own Start message.
[System.Serializable]
public class ConvoSub2 : ConvoSub1
{
	[System.NonSerialized] public static bool guilty;

	public override IEnumerator StartConvoSub1()
	{
		yield break;
	}

	public virtual IEnumerator StartConvoSub2()
	{
		return base.StartConvoSub1();
	}
}
