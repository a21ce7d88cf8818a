/*
 * Searches for combinations of item stacks whose summed quantities come as close as possible to a
 * requested amount while using few units. Items arrive ordered from largest to smallest Quanity
 * and become a doubly linked list in UsableItems. SolveAmount walks that list depth first,
 * greedily taking as many of each item as fit, recursing on the remainder and recording each
 * finished Arrangement once. In use mode each branch gets its own consumed copy of the list, while
 * in buy mode the list stays whole and gold limits the counts. GetArrangement then scores every
 * recorded candidate with GetWeight and returns the lowest.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class ItemsArranger {

    /// <summary>
    /// AddStep returns a new instance and never alters the receiver, so branches of the search can
    /// share one. TotalQuantity and TotalWeight stay zero until GetWeight and AddArrangement fill
    /// them.
    /// </summary>
    public class Arrangement {
        public Step[] Steps;
        public uint TotalQuantity;
        public uint TotalPrice;
        public int TotalWeight;

        public Arrangement() {
            Steps = new Step[0];
            TotalPrice = 0;
        }

        /// <summary>
        /// Merges newStep into the step with the same ItemId, or appends it, then sorts by ItemId
        /// so the same items picked in any order give equal Steps, as Equals needs. TotalPrice
        /// grows by unitPrice times newStep.AmountUsed, e.g. 3 units at 40 add 120.
        /// </summary>
        public Arrangement AddStep(Step newStep, uint unitPrice = 0) {
            bool added = false;
            List<Step> steps = new List<Step>();
            foreach (Step s in Steps) {
                Step cpy = s;
                if (cpy.ItemId == newStep.ItemId) {
                    cpy.AmountUsed += newStep.AmountUsed;
                    added = true;
                }
                steps.Add(cpy);
            }
            if (!added) {
                steps.Add(newStep);
            }
            uint totalPrice = TotalPrice;
            Arrangement newArrangement = new Arrangement() {
                Steps = steps.OrderBy(x => x.ItemId).ToArray(),
                TotalPrice = totalPrice + (unitPrice * newStep.AmountUsed)
            };
            return newArrangement;
        }

        /// <summary>
        /// Lower is better: the gap between the total quantity and wantedAmount, as a fraction of
        /// wantedAmount times 200, plus the units used. For wanted 120, 1x100 plus 2x10 scores 0 +
        /// 3 = 3, while 2x100 scores 80/120*200 + 2 = 135. Also sets TotalQuantity, which is only
        /// valid after this call.
        /// </summary>
        public int GetWeight(UsableItems initialItems, uint wantedAmount) {
            uint a = 0;
            uint s = 0;
            foreach (Step step in Steps) {
                a += initialItems.CurrentItemsState[step.ItemId].Quanity * step.AmountUsed;
                s += step.AmountUsed;
            }
            TotalQuantity = a;
            uint totalWanted = a >= wantedAmount ? a - wantedAmount : wantedAmount - a;
            return (int)(((float)totalWanted / wantedAmount) * 200 + (1 * s));
        }

        /// <summary>
        /// Compares only the sorted Steps pairwise, so arrangements reaching the same items by
        /// different paths count as one dictionary key.
        /// </summary>
        public override bool Equals(object obj) {
            Arrangement other = obj as Arrangement;
            if (other.Steps.Length != Steps.Length) {
                return false;
            }
            for (int i = 0; i < Steps.Length; i++) {
                Step current = Steps[i];
                Step otherCurrent = other.Steps[i];
                if (current.AmountUsed != otherCurrent.AmountUsed || current.ItemId != otherCurrent.ItemId) {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode() {
            return Steps.Sum(x => x.GetHashCode());
        }
    }

    public struct Step {
        public int ItemId;
        public uint AmountUsed;
    }

    /// <summary>
    /// Node of the linked item list: Quanity is the worth of one unit, AmountLeft the units owned,
    /// GoldCost the unit price in buy mode; Greater links to the next larger item, Below to the
    /// next smaller.
    /// </summary>
    public class ItemState {
        public int ItemId;
        public uint Quanity;
        public uint GoldCost;
        public uint AmountLeft;

        public ItemState Greater;
        public ItemState Below;

        public ItemState() {

        }

        /// <summary>
        /// Copies ItemId, Quanity and AmountLeft into a node hung under greater and sets
        /// greater.Below to it, so repeated calls grow a new chain downward.
        /// </summary>
        public ItemState Copy(ItemState greater = null) {
            ItemState newItem = new ItemState() {
                ItemId = this.ItemId,
                Quanity = this.Quanity,
                AmountLeft = this.AmountLeft,
                Greater = greater,
                Below = null,
            };
            if (greater != null) {
                greater.Below = newItem;
            }
            return newItem;
        }
    }

    public struct UsableItems {
        public Dictionary<int, ItemState> CurrentItemsState;
        public ItemState currentGreatestState;

        /// <summary>
        /// Find the best item to use as the first step.
        /// Go as big as possible.
        /// </summary>
        public ItemState GetStartItem(uint wantedQuantity, bool toBuy = false, int goldLeft = 0) {
            // Walks down while the next smaller item still covers wantedQuantity, so with Quanity
            // 100, 50, 10, wanted 30 gives 50 and wanted 200 gives 100. In buy mode it also passes
            // over items dearer than goldLeft and returns null when the last one reached is still
            // unaffordable.
            ItemState result = currentGreatestState;
            if (result == null) {
                Debug.Log("bla bla");
            }
            while (result.Below != null && (result.Below.Quanity >= wantedQuantity || toBuy && goldLeft - result.GoldCost < 0)) {
                result = result.Below;
            }
            if (toBuy && goldLeft - result.GoldCost < 0) {
                return null;
            }
            return result;
        }

        /// <summary>
        /// Returns a new state with amount fewer units of itemId, unlinking the item when none
        /// remain; the receiver's nodes stay as they were, so the caller's state remains usable for
        /// sibling branches. amount must not exceed AmountLeft, which SolveAmount keeps by capping
        /// with it.
        /// </summary>
        public UsableItems Consume(int itemId, uint amount) {
            UsableItems newState = new UsableItems {
                currentGreatestState = null,
                CurrentItemsState = new Dictionary<int, ItemState>(),
            };
            if (!CurrentItemsState.ContainsKey(itemId)) {
                Debug.Log("bla");
            }
            ItemState consumedItem = CurrentItemsState[itemId];
            bool leftOver = (consumedItem.AmountLeft - amount) != 0;

            if (consumedItem.Greater == null) {
                newState.currentGreatestState = leftOver ? currentGreatestState.Copy() :
                                            (currentGreatestState.Below != null ? currentGreatestState.Below.Copy() : null);
            } else {
                newState.currentGreatestState = currentGreatestState.Copy();
            }
            if (newState.currentGreatestState == null) {
                return newState;
            }
            newState.CurrentItemsState.Add(newState.currentGreatestState.ItemId, newState.currentGreatestState);

            ItemState oldNewLast = newState.currentGreatestState;
            ItemState newNewLast = oldNewLast;
            ItemState oldCurrentLast = CurrentItemsState[oldNewLast.ItemId];
            while (oldCurrentLast.Below != null) {
                ItemState aux = oldCurrentLast.Below;
                ItemState newVal = aux.Copy(newNewLast);

                // An emptied item is cut off by leaving newNewLast in place, so the following copy
                // attaches above the gap.
                if (aux.ItemId == consumedItem.ItemId) {
                    if (leftOver) {
                        newVal.AmountLeft -= amount;
                        newState.CurrentItemsState.Add(newVal.ItemId, newVal);
                    } else {
                        newNewLast.Below = null;
                    }
                } else {
                    newState.CurrentItemsState.Add(newVal.ItemId, newVal);
                }
                oldNewLast = newVal;
                if (aux.ItemId != consumedItem.ItemId || leftOver) {
                    newNewLast = oldNewLast;
                }
                oldCurrentLast = aux;
            }
            return newState;
        }

        /// <summary>
        /// Links nodes in array order, so the array must be sorted from largest to smallest
        /// Quantity. Ids are parsed as ints, and GoldCost is kept only when toBuy is set.
        /// </summary>
        public static UsableItems FromGameItems(Item[] lanravexItemsDesc, bool toBuy = false) {
            UsableItems usableItems = new UsableItems {
                currentGreatestState = null,
                CurrentItemsState = new Dictionary<int, ItemState>(),
            };
            for (int i = 0; i < lanravexItemsDesc.Length; i++) {
                Item current = lanravexItemsDesc[i];
                ItemState currState = new ItemState {
                    Quanity = current.Quantity,
                    AmountLeft = (uint)current.Amount,
                    ItemId = int.Parse(current.Id),
                    GoldCost = (uint)(toBuy ? current.GoldCost : 0),
                };
                if (i == 0) {
                    usableItems.currentGreatestState = currState;
                } else {
                    int lastIdeal = int.Parse(lanravexItemsDesc[i - 1].Id);
                    usableItems.CurrentItemsState[lastIdeal].Below = currState;
                    currState.Greater = usableItems.CurrentItemsState[lastIdeal];
                }
                usableItems.CurrentItemsState.Add(currState.ItemId, currState);
            }
            return usableItems;
        }
    }

    private UsableItems initialItemsState;
    private ItemState greatest;
    /// <summary>
    /// Used as a set of distinct arrangements through Arrangement.Equals; the byte values carry
    /// nothing.
    /// </summary>
    private Dictionary<Arrangement, byte> arrangements;
    private uint wanted_amount;
    /// <summary>
    /// Set from the first weight added and raised whenever a larger one arrives; CanContinue
    /// compares it with min_weight_safe.
    /// </summary>
    private int min_weight;
    private const int min_weight_safe = 20;

    private int solveRuns;
    private bool debugLog;

    public ItemsArranger(Item[] gameItemsDesc, bool isBuy = false) {
        initialItemsState = UsableItems.FromGameItems(gameItemsDesc, isBuy);
    }

    /// <summary>
    /// A negative maxGoldAmountToBuy means use mode. Ties keep the first arrangement met, and with
    /// none found an empty Arrangement with zero totals is returned. Scoring here also fills
    /// TotalQuantity on the result, which callers read.
    /// </summary>
    public Arrangement GetArrangement(uint wantedQuantity, int maxGoldAmountToBuy = -1) {
        wanted_amount = wantedQuantity;
        if (debugLog) {
            UnityEngine.Debug.Log("-----");
        }
        Compute(maxGoldAmountToBuy);
        int minWeight = -1;
        Arrangement bestArrangement = new Arrangement();
        if (debugLog)
            UnityEngine.Debug.LogError(arrangements.Keys.Count + " -- exit");
        foreach (Arrangement arrang in arrangements.Keys) {
            int weight = arrang.GetWeight(initialItemsState, wanted_amount);
            if (minWeight == -1 || minWeight > weight) {
                minWeight = weight;
                bestArrangement = arrang;
            }
        }
        return bestArrangement;
    }

    private void Compute(int maxGoldAmountToBuy) {
        arrangements = new Dictionary<Arrangement, byte>();
        if (wanted_amount == 0) {
            return;
        }
        solveRuns = 0;
        SolveAmount(" ", wanted_amount, initialItemsState, new Arrangement(), maxGoldAmountToBuy);
    }

    private void ShowDebugArrangement(Arrangement currentArrangement, string afterText = "") {
        string toLog = "RC AR: ";
        foreach (Step step in currentArrangement.Steps) {
            toLog += " " + step.AmountUsed + "x" + initialItemsState.CurrentItemsState[step.ItemId].Quanity;
        }
        UnityEngine.Debug.LogError(toLog + afterText);
    }

    /// <summary>
    /// Records a non-empty arrangement once and returns its weight, or -1 when it is empty or
    /// already known.
    /// </summary>
    private int AddArrangement(Arrangement newArrangement) {
        if (newArrangement.Steps.Length == 0) {
            return -1;
        }
        if (!arrangements.ContainsKey(newArrangement)) {
            int weight = newArrangement.GetWeight(initialItemsState, wanted_amount);
            newArrangement.TotalWeight = weight;

            if (arrangements.Count == 0) {
                min_weight = weight;
            } else if (min_weight < weight) {
                min_weight = weight;
            }
            arrangements.Add(newArrangement, 0);
            return weight;
        }
        return -1;
    }

    /// <summary>
    /// Search budget checked after each recorded candidate: stop after more than 1000 checks, more
    /// than 800 candidates, or more than 500 once min_weight is at most min_weight_safe.
    /// </summary>
    private bool CanContinue() {
        if (solveRuns++ > 1000 || (arrangements.Count > 500 && min_weight <= min_weight_safe) || arrangements.Count > 800) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns false once CanContinue says stop, and each recursive caller returns that at once,
    /// ending the search. With Quanity 100, 50, 10, owned 1, 1, 5 and wanted 120, it takes 1x100,
    /// recurses on 20, keeps 1x100 plus 1x50 as an overshoot, then records 1x100 plus 2x10.
    /// </summary>
    private bool SolveAmount(string tabs, uint wantedQuantity, UsableItems currentItemsState, Arrangement currentArrangement, int maxGoldQuantity = -1) {
        bool toBuy = maxGoldQuantity >= 0;
        if (wantedQuantity == 0 || currentItemsState.CurrentItemsState.Count == 0) {
            AddArrangement(currentArrangement);
            return CanContinue();
        }
        // The gold left is the cap minus this arrangement's price; with the -1 cap of use mode,
        // toBuy is false and it is ignored.
        ItemState greatstance = currentItemsState.GetStartItem(wantedQuantity, toBuy, maxGoldQuantity - (int)currentArrangement.TotalPrice);
        if (debugLog) {
            UnityEngine.Debug.LogError(tabs + "w : " + wantedQuantity + " | SE : " + (greatstance == null ? "null" : greatstance.Quanity + ""));
        }
        if (greatstance == null) {
            AddArrangement(currentArrangement);
            return CanContinue();
        } else if (greatstance.Quanity > wantedQuantity) {
            Arrangement newArrangement = currentArrangement.AddStep(new Step {
                ItemId = greatstance.ItemId,
                AmountUsed = 1
            }, toBuy ? greatstance.GoldCost : 0);
            AddArrangement(newArrangement);
            if (!CanContinue()) {
                return false;
            }
            if (greatstance.Below == null) {
                return true;
            } else {
                greatstance = greatstance.Below;
            }
        } else if (greatstance.Quanity == wantedQuantity) {
            Arrangement newArrangement = currentArrangement.AddStep(new Step {
                ItemId = greatstance.ItemId,
                AmountUsed = 1
            }, toBuy ? greatstance.GoldCost : 0);
            AddArrangement(newArrangement);
            return CanContinue();
        }
        bool noItemsAvailable = false;
        while (true) {
            uint amount;
            // Units to take: as many as fit without passing wantedQuantity, capped by units owned
            // in use mode or by units the remaining gold pays for in buy mode, e.g. wanted 70 at
            // Quanity 50 with 1 owned gives 1.
            if (toBuy) {
                amount = (uint)Mathf.Min(wantedQuantity / greatstance.Quanity, (maxGoldQuantity - currentArrangement.TotalPrice) / initialItemsState.CurrentItemsState[greatstance.ItemId].GoldCost);
            } else {
                amount = (uint)Mathf.Min(wantedQuantity / greatstance.Quanity, greatstance.AmountLeft);
            }
            uint howMuch = greatstance.Quanity * amount;
            if (amount > 0) {
                string toLog = tabs + "   |_ " + amount + " of " + greatstance.Quanity + " remains : " + (wantedQuantity - howMuch);
                if (debugLog) {
                    UnityEngine.Debug.LogError(toLog);
                }
                string path = tabs + "  >";
                uint remainingWanted = wantedQuantity - howMuch;
                // Store stock is not used up in buy mode, so the same state goes down; in use mode
                // the branch gets a consumed copy.
                UsableItems newItemsState = toBuy ? currentItemsState : currentItemsState.Consume(greatstance.ItemId, amount);
                if (!SolveAmount(path, remainingWanted, newItemsState, currentArrangement.AddStep(new Step {
                    ItemId = greatstance.ItemId,
                    AmountUsed = amount,
                }, toBuy ? greatstance.GoldCost : 0), toBuy ? maxGoldQuantity : -1)) {
                    return false;
                }
            } else {
                noItemsAvailable = true;
            }
            greatstance = greatstance.Below;
            if (greatstance == null) {
                // In buy mode, if some item gave zero units, the arrangement built so far is still
                // kept as a short candidate.
                if (toBuy && noItemsAvailable) {
                    AddArrangement(currentArrangement);
                    if (!CanContinue()) {
                        return false;
                    }
                }
                break;
            }
        }
        return true;
    }
}
