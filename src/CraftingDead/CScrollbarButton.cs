/*
 * Steps a scrollbar by a tenth of its range per click, lowering its value when isButtonDown is
 * true and raising it otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using SolvoTix;

namespace CraftingDead
{
  public class CScrollbarButton : CMonoBehaviour
  {
    [SerializeField][TooltipAttribute("Reference na gameobject scrollbaru")]
    private Scrollbar scrollBar;

    private void Awake()
    {
      CAssert.AutoCheck(this, EObjectsToCheck.All, EPublicFieldsSettings.All);
    }
    
    public void OnScrollButtonClick(bool isButtonDown)
    {
      if(isButtonDown)
      {
        scrollBar.value -= 0.1f;
      }
      else
      {
        scrollBar.value += 0.1f;
      } 
    }
  }
}
