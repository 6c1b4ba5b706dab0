/*
 * Destroys this object, when it is a clone, once it falls more than 10 units below the platform
 * found by GameName; the non-clone template stays.
 */
using UnityEngine;

public class ShelleyInTinCanAlley_Target : ShelleyInTinCanAlley_Common {
  GameObject MyPlatform;

  void Start() {
    SetStart();
  }

  void Update() {
    SetGameObjects();
    if(name.EndsWith("(Clone)")) { //bound
      if(transform.position.y < MyPlatform.transform.position.y - 10) {
        Destroy(gameObject);
      }
    }
  }

  //Methods
  protected override void SetGameObjects() {
    base.SetGameObjects();

    if(MyPlatform == null) {
      MyPlatform = GameObject.Find(GameName + " Platform");
    }
  }

}
