/*
 * A single popup message box that any code reaches through static methods, all of which do nothing
 * when no instance exists. It starts hidden, and while blocked a click does not close it.
 */
using UnityEngine;

public class Dialog : MonoBehaviour {

  static Dialog dialog = null;

  public UILabel text;

  bool blocked = false;
  void Awake () {
    dialog = this;

    // The dialog stays hidden until Show is called.
    gameObject.SetActive (false);
  }
  
  public void Clicked (){
    if ( blocked ) return;
    
    gameObject.SetActive (false);
  }

  void OnDestroy (){
    dialog = null;
  }
  
  public static void Show (string text, bool block = false){
    if ( dialog == null ) 
      return;

    dialog.gameObject.SetActive (true);
    dialog.blocked = block;
    dialog.text.text = text;
  }

  public static void Hide (){
    if ( dialog == null ) 
      return;
      
    dialog.blocked = false;
    dialog.gameObject.SetActive (false);
  }
  
  public static void Block (){
    if ( dialog == null ) 
      return;
      
    dialog.blocked = true;
  }
  
  public static void UnBlock (){
    if ( dialog == null ) 
      return;
      
    dialog.blocked = false;
  }
}
