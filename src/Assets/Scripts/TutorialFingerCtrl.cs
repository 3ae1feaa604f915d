/*
 * Moves a tutorial finger from a start block along path blocks, pausing at end blocks, and repeats
 * until Remove or a new Init. Init stores the blocks and makes the given attributes fully opaque
 * white. Move does nothing until Init has set a start block or while the object is inactive, and
 * otherwise restarts the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialFingerCtrl : MonoBehaviour
{
	private GameObject startBlock;
	private List<GameObject> _endBlock;
	private List<GameObject> _pathBlock;

	private float stepTime = 0.25f;

	// start : 처음 누를 블럭, _end : 꺾이거나 멈추는 블럭, _path : 지나가는 블럭, _attr : 밝게 보여 줄 속성
	public void Init(GameObject start, List<GameObject> _end, List<GameObject> _path, List<GameObject> _attr)
	{
		// Stops a running loop so it does not keep using the previous block lists.
		this.StopAllCoroutines();

		this.startBlock = start;
		this._endBlock = _end;
		this._pathBlock = _path;

		this.transform.position = start.transform.position;

		for (int i = 0; i < _attr.Count; i++)
		{
			_attr[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
		}
	}

	public void Move()
	{
		if (!this.gameObject.activeInHierarchy || this.startBlock == null)
		{
			return;
		}

		this.StopAllCoroutines();
		this.StartCoroutine(this.MoveFinger());
	}

	private IEnumerator MoveFinger()
	{
		while (true)
		{
			this.transform.position = this.startBlock.transform.position;

			yield return new WaitForSeconds(0.5f);

			for (int i = 0; i < this._pathBlock.Count; i++)
			{
				Vector3 from = this.transform.position;
				Vector3 to = this._pathBlock[i].transform.position;

				// Skips the lerp when the finger is already on the block, which would otherwise
				// waste a 0.25 s step.
				if (from != to)
				{
					// t advances by deltaTime / 0.25 each frame, about 15 frames per block at 60
					// fps, and the finger snaps to the block afterwards.
					for (float t = 0; t < 1; t += Time.deltaTime / this.stepTime)
					{
						this.transform.position = Vector3.Lerp(from, to, t);
						yield return null;
					}

					this.transform.position = to;
				}

				// A block in both lists gets a 0.3 s pause.
				if (this._endBlock.Contains(this._pathBlock[i]))
				{
					yield return new WaitForSeconds(0.3f);
				}
			}

			yield return new WaitForSeconds(0.5f);
		}
	}

	public void Remove()
	{
		this.StopAllCoroutines();
		this.gameObject.SetActive(false);
	}
}
