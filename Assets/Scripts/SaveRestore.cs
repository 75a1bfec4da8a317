/*
 * On the first and fourth Update, looks up a save slot from the object name, a hyphen and the
 * level name; if one exists, it restores the saved position and rotation.
 */
using UnityEngine;

[System.Serializable]
public class SaveRestore : MonoBehaviour {
	int cnt;
	int id;
	public SaveRestore() {
		id=-1;
		}
	
	public void Start () {
		cnt=0;
	}
	
	public void Awake() {
		cnt=0;
		}
	
	public void Update () {
		if (cnt<5) cnt++;
		if (cnt==1 || cnt==4) {
			id=M.GetSaveID((this.transform.name + "-") + Application.loadedLevelName);
			Debug.Log(id);
			if (id>=0) {
				this.transform.position=M.savpos[id];
				this.transform.rotation=M.savrot[id];
				}
			}
		}
	
	public void Main () {
	}
	}
