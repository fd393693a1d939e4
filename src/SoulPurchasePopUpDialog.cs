/*
 * A popup for buying one shop item, priced in soul, in a chosen quantity. Setup must run once
 * before any tap: it fills the labels, caps the quantity and builds an icon that depends on the
 * reward type. It then wires the plus and minus buttons, which go through UpdateIngredientCount,
 * and the confirm button, which sends Game.PurchaseMerchandise. On success the view switches, the
 * merchandise list is fetched again, and DisplayPurchaseCutScene plays the reward animations. The
 * shared field currItemCount carries the chosen quantity from the quantity buttons to the purchase
 * call and to the cut scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SoftEngine;
using GameJSON;
using TOS;

public class SoulPurchasePopUpDialog : Button
{
    public Button closeBtn;
    /// <summary>
    /// remaining_TC and cost_TC are rewritten on every quantity change; currAmount_TC's text is
    /// also read back as the current quantity.
    /// </summary>
    public TextContent name_TC, currAmount_TC, remaining_Lbl, remaining_TC, cost_Lbl, cost_TC, confirm_Lbl;
    public Button confirmBtn, plusBtn, minusBtn;
    public Transform iconPosition;

    private Merchandise _merchandise;
    private bool _plusLongTapping;
    private bool _minusLongTapping;
    /// <summary>
    /// Upper bound for the selectable quantity: the merchandise's remaining stock clamped to 1..20,
    /// so remaining 35 gives 20 and remaining 0 gives 1.
    /// </summary>
    private int maxPurchase;

    /// <summary>
    /// The quantity currently chosen, kept equal to currAmount_TC's text; the confirm handler and
    /// the cut scene read it.
    /// </summary>
    private int currItemCount;

    private string MainWorkSetName = "Main";
    public tk2dSpriteCollectionData menuIconCollection;
    
    private string monsterSpriteName = "0";
    private MHMonsterIcon.SpriteView cardIconSpriteView;
    private Card _card;

    private ViewIndex viewIdentifier = ViewIndex.SHOP_SOUL_MENU;
    #region Detailed Information utilities

    MenuIcon tempMenuIcon;
    CardIcon tempCardIcon;
    int monsterId;
    #endregion

    public void Update()
    {
    }

    /// <summary>
    /// Every statement after the null check reads _merchandise, so the data assigned here is what
    /// all later handlers use.
    /// </summary>
    public void Setup(Merchandise data)
    {
        if (data != null)
        {
            _merchandise = data;
            if ( _merchandise.remaining < 1)
                maxPurchase = 1;
            else if ( _merchandise.remaining > 20)
                maxPurchase = 20;
            else
                maxPurchase = _merchandise.remaining;
        }
        // Remaining Count Information.
        remaining_Lbl.Text = Locale.t("LABEL_1384"); // REMAINING							남은 수량
        remaining_Lbl.Commit();
        
        name_TC. Text = _merchandise.merchandiseTitle;
        name_TC.Commit();
        
        // Shows stock left after the default quantity of 1, for example remaining 5 shows 4, the
        // same value UpdateIngredientCount would show for a count of 1.
        remaining_TC.Text = (_merchandise.remaining - 1).ToString(); // Default value is minimum remaining value
        remaining_TC.Commit();

        cost_Lbl.Text = Locale.t("LABEL_1378"); // COST			  비용
        // requireValue is a string holding the unit price; with a starting quantity of 1 the
        // displayed cost is just that price.
        cost_TC.Text = _merchandise.requireValue.ToString(); // Default value is minimum value
        cost_TC.Commit();

        currAmount_TC.Text = "1";
        currAmount_TC.Commit();

        // The quantity is read back from the label just written, so it starts at 1 and stays in
        // step with what UpdateIngredientCount parses.
        currItemCount = int.Parse(currAmount_TC.Text);

        // CARD and INVENTORY parse merchandiseValue as a card; MONSTER_SKIN treats it as a skin
        // id, looks up the monster id and builds a card carrying that skin; the three stamina
        // types get fixed menu icons and any other type a generic reward icon. Every branch scales
        // the icon by 1.26 in x and y.
        switch ( _merchandise.merchandiseType)
        {
            case TOS.RewardType.CARD:
                _card = new Card(ObjectParser.ParseCard(_merchandise.merchandiseValue));
                tempCardIcon = CardIcon.Create(_card, iconPosition);
                tempCardIcon.transform.localScale = new Vector3 (1.26f, 1.26f, 1f);
                break;
            case TOS.RewardType.MONSTER_SKIN:
                monsterId = MonsterSkinManager.GetInstance().GetMonsterIdWithSkinId( int.Parse(_merchandise.merchandiseValue));
                tempCardIcon = CardIcon.Create(new Card(monsterId, 1, 1, 0, 0, int.Parse(_merchandise.merchandiseValue)), iconPosition);
                tempCardIcon.transform.localScale = new Vector3 (1.26f, 1.26f, 1f);
                break;
            case TOS.RewardType.INVENTORY:
                _card = new Card(ObjectParser.ParseCard(_merchandise.merchandiseValue));
                tempCardIcon = CardIcon.Create(_card, iconPosition);
                tempCardIcon.transform.localScale = new Vector3 (1.26f, 1.26f, 1f);
                break;
            case TOS.RewardType.RECOVERY:
                tempMenuIcon = MenuIcon.Create(MenuIcon.IconType.REWARD_STAMINA, iconPosition);
                tempMenuIcon.transform.localScale = new Vector3 (1.26f, 1.26f, 1f);
                break;
            case TOS.RewardType.MULTIPLAY_STAMINA:
                tempMenuIcon = MenuIcon.Create(MenuIcon.IconType.REWARD_ENERGY, iconPosition);
                tempMenuIcon.transform.localScale = new Vector3 (1.26f, 1.26f, 1f);
                break;
            case TOS.RewardType.ARENA_STAMINA:
                tempMenuIcon = MenuIcon.Create(MenuIcon.IconType.REWARD_ARENA_STAMINA, iconPosition);
                tempMenuIcon.transform.localScale = new Vector3 (1.26f, 1.26f, 1f);
                break;
            default:
                tempMenuIcon = MenuIcon.Create(MenuIcon.IconType.REWARD, iconPosition);
                tempMenuIcon.transform.localScale = new Vector3 (1.26f, 1.26f, 1f);
                break;
        }
        
        transform.position = new Vector3 (-9465f, -10445f, -6900f);

        // Only merchandise flagged for multiple purchase gets the plus and minus controls;
        // otherwise they are hidden and the quantity stays at 1.
        if (_merchandise.canMultiplePurchase)
        {
            plusBtn.onTap += delegate ()
            {
                UpdateIngredientCount(1);
            };

            // A long tap sets the flag and starts a coroutine that repeats the tap handler every
            // 0.1 seconds; finger up, finger move and leave clear the flag, which ends that loop.
            plusBtn.onLongTap += delegate ()
            {
                _plusLongTapping = true;
                StartCoroutine(LongTapPlus());
            };

            plusBtn.onFingerUp += delegate(Vector2 v2)
            {
                _plusLongTapping = false;
                StopCoroutine(LongTapPlus());
            };

            plusBtn.onFingerMove += delegate(Vector2 v2)
            {
                _plusLongTapping = false;
                StopCoroutine(LongTapPlus());
            };

            plusBtn.onLeave += delegate()
            {
                _plusLongTapping = false;
                StopCoroutine(LongTapPlus());
            };

            minusBtn.onTap += delegate ()
            {
                UpdateIngredientCount(-1);
            };

            minusBtn.onLongTap += delegate ()
            {
                _minusLongTapping = true;
                StartCoroutine(LongTapMinus());
            };
            
            minusBtn.onFingerUp += delegate(Vector2 v2)
            {
                _minusLongTapping = false;
                StopCoroutine(LongTapMinus());
            };
            
            minusBtn.onFingerMove += delegate(Vector2 v2)
            {
                _minusLongTapping = false;
                StopCoroutine(LongTapMinus());
            };

            minusBtn.onLeave += delegate()
            {
                _minusLongTapping = false;
                StopCoroutine(LongTapMinus());
            };
        }
        else
        {
            minusBtn.gameObject.SetActive(false);
            plusBtn.gameObject.SetActive(false);
        }

        // Closing destroys the popup without any purchase call.
        closeBtn.onTap += delegate()
        {
            Destroy(gameObject);
        };

        // Confirm Button Label.
        confirm_Lbl.Text = Locale.t("LABEL_OK");                        // OK			  확인
        confirm_Lbl.Commit();
        
        // CARD, INVENTORY and MONSTER_SKIN send currItemCount as the quantity, while the three
        // stamina types send 1. Destroy at the end runs right after the request is sent, without
        // waiting for its callbacks.
        confirmBtn.onTap += delegate ()
        {
            switch (_merchandise.merchandiseType)
            {
               case RewardType.CARD:
               {
                    // On success: a click sound, then a view switch whose callback fetches the
                    // merchandise list again. If that fetch succeeds, waiting is cleared and the
                    // cut scene plays with the chosen quantity and any card compensation. If it
                    // fails, a network failure dialog leads back to the merchant shop view. The
                    // second delegate handles expired merchandise.
                    Game.PurchaseMerchandise (
                          _merchandise.merchandiseID, 
                            delegate (int cardCompensated, List<int> cardIds) {
                               AudioController.sfx.Play (SfxId.MENUOPTION_CLICK);
                               ViewController.SwitchView (delegate() {
                                   Game.GetMerchandiseList (delegate() {
                                           ViewController.waiting = false;
                                           DisplayPurchaseCutScene (_merchandise, 0, currItemCount, cardCompensated, cardIds);
                                       },
                                       delegate() {
                                           PresetDialog.Create.Network_Failed (delegate() {
                                                   ViewController.SwitchView (ViewIndex.SHOP_PURCHASEMERCHANT_MENU); 
                                               }
                                           ).Show (); 
                                       }); 
                               });
                            },
                            delegate() {
                                _OnExpired ();
                            },
                            null, currItemCount);
                    break;
               }
                case RewardType.INVENTORY:
                case RewardType.MONSTER_SKIN:
                {
                    Game.PurchaseMerchandise (
                        _merchandise.merchandiseID, 
                        delegate (int cardCompensated, List<int> cardIds) {
                            AudioController.sfx.Play (SfxId.MENUOPTION_CLICK);
                            ViewController.SwitchView (delegate() {
                                Game.GetMerchandiseList (delegate() {
                                    ViewController.waiting = false;
                                    DisplayPurchaseCutScene (_merchandise, 0, currItemCount, cardCompensated, cardIds);
                                },
                                delegate() {
                                    PresetDialog.Create.Network_Failed (delegate() {
                                        ViewController.SwitchView (ViewIndex.SHOP_PURCHASEMERCHANT_MENU); 
                                    }).Show();
                                }); 
                            });
                        },
                        delegate() {
                             _OnExpired ();
                        },
                        null, currItemCount);
                    break;
                }
                case RewardType.RECOVERY:
                {
                    // A full stamina bar (current at or above max) shows a notice instead of
                    // buying, and the popup still closes.
                    if (Game.runtimeData.user.currentStamina >= Game.runtimeData.user.maxStamina)
                    {
                        PresetDialog.Create.Shop_Stamina_Full ( () => { } ).Show();
                    }
                    else
                    {
                        Game.PurchaseMerchandise (
                            _merchandise.merchandiseID, 
                            delegate (int cardCompensated, List<int> cardIds) {
                                AudioController.sfx.Play (SfxId.MENUOPTION_CLICK);
                                ViewController.SwitchView (delegate() {
                                    Game.GetMerchandiseList (delegate() {
                                        ViewController.waiting = false;
                                        DisplayPurchaseCutScene (_merchandise, 0, currItemCount, cardCompensated, cardIds);
                                    },
                                    delegate() {
                                        PresetDialog.Create.Network_Failed (delegate() {
                                            ViewController.SwitchView (ViewIndex.SHOP_PURCHASEMERCHANT_MENU); 
                                        }).Show();
                                    }); 
                                });
                            },
                            delegate() {
                                _OnExpired ();
                            },
                            null, 1);
                    }
                    break;
                }
                case RewardType.MULTIPLAY_STAMINA:
                {
                    // Only an exact match with the maximum counts as full here.
                    if (Game.runtimeData.user.currentMultiplayStamina == Game.runtimeData.user.maxMultiplayStamina)
                    {
                        PresetDialog.Create.Shop_MultiPlay_Stamina_Full ( () => { } ).Show();
                    }
                    else
                    {
                        Game.PurchaseMerchandise (
                            _merchandise.merchandiseID, 
                            delegate (int cardCompensated, List<int> cardIds) {
                                AudioController.sfx.Play (SfxId.MENUOPTION_CLICK);
                                ViewController.SwitchView (delegate() {
                                    Game.GetMerchandiseList (delegate() {
                                        ViewController.waiting = false;
                                        DisplayPurchaseCutScene (_merchandise, 0, currItemCount, cardCompensated, cardIds);
                                    },
                                    delegate() {
                                        PresetDialog.Create.Network_Failed (delegate() {
                                            ViewController.SwitchView (ViewIndex.SHOP_PURCHASEMERCHANT_MENU); 
                                        }).Show();
                                    }); 
                                });
                            },
                            delegate() {
                                _OnExpired ();
                            },
                            null, 1);
                    }
                    break;
                }
                // Arena stamina is bought with no fullness check.
                case RewardType.ARENA_STAMINA:
                {
                    Game.PurchaseMerchandise (
                        _merchandise.merchandiseID, 
                        delegate (int cardCompensated, List<int> cardIds) {
                            AudioController.sfx.Play (SfxId.MENUOPTION_CLICK);
                            ViewController.SwitchView (delegate() {
                                Game.GetMerchandiseList (delegate() {
                                        ViewController.waiting = false;
                                        DisplayPurchaseCutScene (_merchandise, 0, currItemCount, cardCompensated, cardIds);
                                    },
                                    delegate() {
                                        PresetDialog.Create.Network_Failed (delegate() {
                                                ViewController.SwitchView (ViewIndex.SHOP_PURCHASEMERCHANT_MENU); 
                                            }).Show();
                                    }); 
                            });
                        },
                        delegate() {
                            _OnExpired ();
                        },
                        null, 1);
                    break;
                }
                // A type without a purchase path here is treated as expired.
                default:
                {
                    _OnExpired ();
                    break;
                }
            }
            Destroy(gameObject);
        };
    }

    /// <summary>
    /// The delay comes before each step, so the first repeat fires 0.1 seconds after the long tap.
    /// The flag is only checked before a wait, so a release during a wait still lets one more step
    /// run. The step calls whatever onTap holds, which is the +1 handler added in Setup.
    /// </summary>
    IEnumerator LongTapPlus()
    {
        while (_plusLongTapping)
        {
            yield return new WaitForSeconds(0.1f);

            if (plusBtn.onTap != null)
            {
                plusBtn.onTap();
            }
        }
    }

    IEnumerator LongTapMinus()
    {
        while (_minusLongTapping)
        {
            yield return new WaitForSeconds(0.1f);
            
            if (minusBtn.onTap != null)
            {
                minusBtn.onTap();
            }
        }
    }

    /// <summary>
    /// Reads the current quantity from the label, adds val, clamps to 1..maxPurchase, and keeps the
    /// old quantity when the user's soul can't cover unit price times quantity. It then refreshes
    /// the remaining and cost labels. Example: price 10, soul 25, count 2; +1 gives 3, costing 30
    /// &gt; 25, so the count stays 2, remaining shows remaining − 2 and cost shows 20.
    /// </summary>
    public void UpdateIngredientCount(int val)
    {
        // Update Gift Count.
        currItemCount = int.Parse(currAmount_TC.Text);
        
        currItemCount += val;

        if (currItemCount < 1)
            currItemCount = 1;
        else if (currItemCount > maxPurchase)
            currItemCount = maxPurchase;
		
        // Falls back to the value still in the label, which is the quantity before this change.
        if (Game.runtimeData.user.soul < int.Parse (_merchandise.requireValue) * currItemCount)
            currItemCount = int.Parse(currAmount_TC.Text);
		
        currAmount_TC.Text = currItemCount.ToString();
        currAmount_TC.Commit();
        
        remaining_TC.Text = (_merchandise.remaining - currItemCount).ToString();
        remaining_TC.Commit();
        cost_TC.Text = (int.Parse(_merchandise.requireValue) * currItemCount).ToString();
        cost_TC.Commit();
    }

    /// <summary>
    /// When the server reports compensated cards with their ids, only the compensation animation
    /// plays. Otherwise the animation is chosen by type. The default case walks
    /// listOfItemInThisMerchandise from index, starting the next item's animation from each one's
    /// completion callback until the last, then returns to the soul shop view.
    /// </summary>
    private void DisplayPurchaseCutScene (Merchandise merchandise, int index, int selectedQuantity = 1, int cardCompensated = 0, List<int> cardIds = null)
    {
        if (cardCompensated > 0 && cardIds != null) {
            CutsceneAnimationController.Create.PurchaseCardCompensation (cardIds, delegate() {
                ViewController.SwitchView (ViewIndex.SHOP_SOUL_MENU); 
            });   
        } else {
            switch (merchandise.merchandiseType) {
                case TOS.RewardType.MONSTER_SKIN:
                    {
                        CutsceneAnimationController.Create.MonsterSkinReward (int.Parse (merchandise.merchandiseValue), false, delegate() {
                            ViewController.SwitchView (ViewIndex.SHOP_SOUL_MENU); 
                        });     
                        break;
                    }
                case TOS.RewardType.RECOVERY:
                    {
                        CutsceneAnimationController.Create.StaminaRecovery (false, delegate() {
                            ViewController.SwitchView (ViewIndex.SHOP_SOUL_MENU); 
                        });     
                        break;
                    }
                case TOS.RewardType.MULTIPLAY_STAMINA:
                    {
                        CutsceneAnimationController.Create.MultiPlayStaminaRecovery (true, delegate() {
                            ViewController.SwitchView (ViewIndex.SHOP_SOUL_MENU); 
                        });     
                        break;
                    }
                case TOS.RewardType.ARENA_STAMINA:
                    {
                        CutsceneAnimationController.Create.ArenaStaminaRecovery (delegate() {
                            ViewController.SwitchView (ViewIndex.SHOP_SOUL_MENU); 
                        });     
                        break;
                    }
                default:
                    {
                        CutsceneAnimationController.Create.MultiPurchase (merchandise.listOfItemInThisMerchandise [index], delegate() {
                                // index is this call's parameter, captured by the callback, so
                                // each recursive call moves one item further. The recursive call
                                // leaves cardCompensated at its default 0, so it never re-enters
                                // the compensation branch.
                                index++;

                                if (index < merchandise.listOfItemInThisMerchandise.Count)
                                    DisplayPurchaseCutScene (merchandise, index, selectedQuantity);
                                else
                                    ViewController.SwitchView (ViewIndex.SHOP_SOUL_MENU); 
                            }, selectedQuantity);
                        break;
                    }
            }
        }
    }
    /// <summary>
    /// Shows a localized dialog whose OK button plays a click and switches to the merchant shop
    /// view. It is used both for the server's expired callback and for unsupported types.
    /// </summary>
    private void _OnExpired ()
    {
        DialogBuilder builder = new DialogBuilder();
        builder. SetTitle (Locale.t("DIALOG_416"));
        builder. SetMessage (Locale.t("DIALOG_417"));
        builder.AddButton (Locale.t("LABEL_OK"), delegate ()
        {
            AudioController.sfx.Play (SfxId.MENUOPTION_CLICK);
            ViewController.SwitchView (ViewIndex.SHOP_PURCHASEMERCHANT_MENU);
        }, false);
        builder.Show();
    }
}
