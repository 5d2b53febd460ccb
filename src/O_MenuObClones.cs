/*
 * Slides a menu clone toward a target position each frame and tells O_Menu when its move ends.
 * Start decides the role from the spawn position. A clone off the origin is incoming and heads for
 * the centre. A clone at the origin is outgoing and moves once WhatDirection sets a target.
 * Incoming clones clear findMenuObClonesVar near the centre; outgoing ones are destroyed after 0.9
 * s and clear findMenuObClones2Var.
 */
using UnityEngine;

public class O_MenuObClones : MonoBehaviour {
public float timeCreated;
public float timeLife;

public float dirX;
public float dirY;

public float x;
public float y;
public float x2;
public float y2;
public float destX;
public float destY;

public float alpha;
public float speed;

/// <summary>
/// True for an incoming clone, set in Start.
/// </summary>
public bool key;
//---------------------------------------------------------------------------
Transform gameObjectTransform;
//---------------------------------------------------------------------------
void Update() {
timeLife = Time.time - timeCreated;
Moved01();
} // End function Update
//---------------------------------------------------------------------------
//Alfa
void Alfed01() {
 speed = 0.6f;
 transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
 // alpha grows linearly over 0.6 s. At timeLife 0.3 it is 0.5, so the clone is at half scale and
 // opacity. It is destroyed once timeLife passes 0.6.
 alpha = timeLife / speed;
 if (!key) {
  Utilites.EntityAlpha(gameObject,1.0f - alpha);
  transform.localScale = new Vector3(1.0f - alpha,1.0f - alpha,1.0f - alpha);
 } else {
  transform.localScale = new Vector3(alpha,alpha,alpha);
  Utilites.EntityAlpha(gameObject,alpha);
}
 if (timeLife > speed ) {
  Object.Destroy(gameObject,0.0f);
 }
} // End function Alfed01
//---------------------------------------------------------------------------
//Move
void Moved01() {
 float absX = Mathf.Abs(gameObjectTransform.localPosition.x);
 float absY = Mathf.Abs(gameObjectTransform.localPosition.y);

if (key) {
 // Within 0.008 on both axes counts as arrived; the flag is cleared again on each later frame.
 if ((absX < 0.008f) && (absY < 0.008f)) {
    O_Menu.menuClone = gameObject;
    O_Menu.findMenuObClonesVar = false;
    }
  } else {
    if (timeLife > 0.9) {
    Object.Destroy(gameObject);
    O_Menu.findMenuObClones2Var = false;
    }
  }

 // Both axes ease toward the destination each frame, even after arrival.
 x = Utilites.CurveValue3(x,destX,18);
 y = Utilites.CurveValue3(y,destY,18);

x2 = x;
y2 = y;
gameObjectTransform.localPosition = new Vector3(x2,y2,0.0f);
} // End function Moved01
//---------------------------------------------------------------------------
void WhatDirection(string direction) {
// Left sends the clone to positive x and Right to negative x; any other string leaves the
// destination unchanged.
switch(direction) {
case "Left":
 destX = 12.0f;
 destY = 0.0f;
break;
case "Right":
 destX = -12.0f;
 destY = 0.0f;
break;
case "Up":
 destX = 0.0f;
 destY = 10.0f;
break;
case "Down":
 destX = 0.0f;
 destY = -10.0f;
break;
} //switch (direction)
}// End function WhatDirection
//---------------------------------------------------------------------------
void Start() {
timeCreated = Time.time;
gameObjectTransform = gameObject.transform;

x = gameObjectTransform.localPosition.x;
y = gameObjectTransform.localPosition.y;
x2 = x;
y2 = y;

// Only an exact zero on both axes marks an outgoing clone.
if ((x == 0)&&(y == 0)) {
} else {
 key = true;
 destX = 0.0f;
 destY = 0.0f;
}
} // End function Start
//---------------------------------------------------------------------------
} // class O_MenuObClones
