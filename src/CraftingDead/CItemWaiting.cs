/*
 * Shows one queued craft as an icon, a countdown and a count text of the form "3x". SetTimer
 * records the start time and the coroutine that does the crafting. Update turns start plus
 * duration minus now into the countdown. ResetTimer stops that coroutine through the player
 * manager and returns the slot to its empty look. The count lives only in the text, so the
 * multiplier methods parse it back by dropping the trailing "x".
 */
using UnityEngine;
using UnityEngine.UI;
using SolvoTix;

namespace CraftingDead
{
  public class CItemWaiting : CMonoBehaviour
  {
    [TooltipAttribute("Ikona, ktera se nastavi, pokud se na dane pozici nic necrafti")]
    [SerializeField]
    private Sprite itemDefaultIcon;
    [TooltipAttribute("Komponenta ikony, ktera zobrazuje produkt")]
    [SerializeField]
    private Image itemIcon;
    [TooltipAttribute("Jak dlouho se jeste bude craftit")]
    [SerializeField]
    private Text timeText;
    [TooltipAttribute("Kolik se toho bude craftit")]
    [SerializeField]
    private Text multiplier;

    public float ProduceTime { get; private set; }
    public int Amount { get; private set; }

    /// <summary>
    /// Time.time when the current timer started, set by SetTimer and ResetTimer.
    /// </summary>
    private float time;
    private Coroutine coroutine;

    protected void Awake()
    {
      CAssert.AutoCheck(this, EObjectsToCheck.All, EPublicFieldsSettings.All);
      this.coroutine = null;
      this.ProduceTime = 0;
      this.time = 0;
      this.multiplier.text = string.Empty;
      this.timeText.text = "00:00";
    }

    private void Update()
    {
      if(this.coroutine != null)
      {
        // Example: a timer started at 10 with a duration of 5.25 gives 3.25 at time 12, shown as
        // "03:25". Hundredths are truncated here, while SetParams rounds them. Once the value
        // reaches zero the text keeps its last value.
        var lefttime = time + ProduceTime - Time.time;
        if (lefttime > 0)
        {
          int hlavniCislo = (int)lefttime;
          int vedlejsiCislo = (int)((lefttime - hlavniCislo)*100);

          this.timeText.text = hlavniCislo.ToString("00") + ":" + vedlejsiCislo.ToString("00");
        }
      }
    }

    public void SetParams(SProduct pProduct, int pAmount = 1)
    {
      this.ProduceTime = pProduct.produceTime;
      this.itemIcon.sprite = CConfigBlocks.GetBlockSprite(pProduct.product.blockType);

      int vedlejsiCislo = Mathf.RoundToInt((this.ProduceTime - (int)this.ProduceTime)*100);
      this.timeText.text = ((int)this.ProduceTime).ToString("00") + ":" + vedlejsiCislo.ToString("00");

      // Only an empty count is written, so calling SetParams on a slot that already has a count
      // keeps that count.
      if(this.multiplier.text == string.Empty)
      {
        this.multiplier.text = pAmount + "x";
      }
      // Amount is the product amount of one craft, separate from the count shown in the text.
      this.Amount = pProduct.product.amount;
    }

    public void SetTimer(Coroutine pCoroutine)
    {
      if (this.coroutine != null)
      {
        CSingleton<CInGameController>.Instance.playerManager.StopCoroutine(this.coroutine, false);
      }
      time = Time.time;
      this.coroutine = pCoroutine;
    }

    public bool IsTimerDone()
    {
      // True once the duration has passed. A slot with ProduceTime 0 counts as done right away.
      return time + this.ProduceTime - Time.time > 0 ? false : true;
    }

    public void SetItem(CItemWaiting pItem)
    {
      // Also copies the coroutine handle and start time, so the countdown continues from the
      // original start.
      this.coroutine = pItem.coroutine;
      this.Amount = pItem.Amount;
      this.ProduceTime = pItem.ProduceTime;
      this.time = pItem.time;
      this.itemIcon.sprite = pItem.itemIcon.sprite;
      this.timeText.text = pItem.timeText.text;
      this.multiplier.text = pItem.multiplier.text;
    }

    /// <summary>
    /// A positive ProduceTime marks the slot as occupied; ResetTimer sets it back to 0.
    /// </summary>
    public bool IsSetTimer()
    {
      return ProduceTime > 0;
    }

    public void AddMultiplier(int pMultiplier = 1)
    {
      // Needs a count already shown. On empty text, Substring gets a length of -1 and throws.
      this.multiplier.text = (int.Parse(this.multiplier.text.Substring(0, this.multiplier.text.Length - 1)) + pMultiplier) + "x";
    }

    public void SubMultiplier(int pMultiplier = 1)
    {
      var res = int.Parse(this.multiplier.text.Substring(0, this.multiplier.text.Length - 1)) - pMultiplier;
      // A count that reaches zero or below empties the whole slot and stops its coroutine.
      if (res <= 0)
      {
        this.ResetTimer(true);
      }
      else
      {
        this.multiplier.text = res + "x";
      }
    }

    public int GetMultiplier()
    {
      // Returns -1 for an empty slot.
      if(multiplier.text.Length > 0)
      {
        return int.Parse(this.multiplier.text.Substring(0, this.multiplier.text.Length - 1));
      }
      return -1;
    }

    /// <summary>
    /// With pResetTimer false the coroutine keeps running, and only this slot forgets its handle.
    /// </summary>
    public void ResetTimer(bool pResetTimer = true)
    {
      if(this.coroutine != null && pResetTimer == true)
      {
        CSingleton<CInGameController>.Instance.playerManager.StopCoroutine(this.coroutine, false);
      }
      this.coroutine = null;
      this.time = Time.time;
      this.ProduceTime = 0;
      this.itemIcon.sprite = this.itemDefaultIcon;
      this.timeText.text = "00:00";
      this.multiplier.text = string.Empty;
    }
  }
}
