/*
 * Offers six treasure chests, each holding a random reward of coins, food or a potion, and grants
 * the one the player picks. SetRewards builds a pool of six reward types and lists of values for
 * each type. AssignRewardToTreasure then draws from these without replacement for each chest, sets
 * its label and icon and stores the type and value in the numbered fields. RewardChosen plays the
 * animations and passes the stored pair to GiveTreasureReward; CloseRewardScreen resets everything
 * and at once rolls a new set.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TreasureReward : MonoBehaviour {
    /// <summary>
    /// Six chest transforms found by path in Awake; every path ends in the child name "Treasure1"
    /// under its own numbered holder.
    /// </summary>
    Transform treasure1;
    Transform treasure2;
    Transform treasure3;
    Transform treasure4;
    Transform treasure5;
    Transform treasure6;

    List<RewardType> rewards;
    public Sprite coin;
    List<int> foodIDs;
    List<int> potionIDs;
    /// <summary>
    /// Pools that AssignRewardToTreasure removes from as it draws, so no coin amount or item ID
    /// repeats within one roll; SetRewards clears them afterwards.
    /// </summary>
    List<int> coinAmounts;

    /// <summary>
    /// Type and value per chest, matched by the digit in the field name; for coins the value is an
    /// amount, for food and potions it is an item ID.
    /// </summary>
    RewardType assignedReward1;
    RewardType assignedReward2;
    RewardType assignedReward3;
    RewardType assignedReward4;
    RewardType assignedReward5;
    RewardType assignedReward6;

    int assignedRewardValue1;
    int assignedRewardValue2;
    int assignedRewardValue3;
    int assignedRewardValue4;
    int assignedRewardValue5;
    int assignedRewardValue6;
    /// <summary>
    /// Food quantity of the latest draw, overwritten in RewardChosen from foodAmountsShown before
    /// granting.
    /// </summary>
    int foodAmountToGive;
    /// <summary>
    /// Size 7 so chest numbers 1 to 6 index it directly; slot 0 is unused.
    /// </summary>
    int[] foodAmountsShown = new int[7];

    /// <summary>
    /// Cleared on the first pick and set again in CloseRewardScreen, so further clicks during the
    /// animation grant nothing.
    /// </summary>
    bool canClickOnTreasure = true;

    void Awake() {
        treasure1 = transform.Find("AnimationHolder/TreasuresHolder/Treasure1Holder/AnimationHolder/Treasure1");
        treasure2 = transform.Find("AnimationHolder/TreasuresHolder/Treasure2Holder/AnimationHolder/Treasure1");
        treasure3 = transform.Find("AnimationHolder/TreasuresHolder/Treasure3Holder/AnimationHolder/Treasure1");
        treasure4 = transform.Find("AnimationHolder/TreasuresHolder/Treasure4Holder/AnimationHolder/Treasure1");
        treasure5 = transform.Find("AnimationHolder/TreasuresHolder/Treasure5Holder/AnimationHolder/Treasure1");
        treasure6 = transform.Find("AnimationHolder/TreasuresHolder/Treasure6Holder/AnimationHolder/Treasure1");
    }

    void Start() {
        Debug.Log("POSLE SE POZOVE OVO");
        // The lists are created here before the first SetRewards; SetRewards only adds to
        // coinAmounts and replaces the two ID lists.
        coinAmounts = new List<int>();
        foodIDs = new List<int>();
        potionIDs = new List<int>();
        SetRewards();
    }

    enum RewardType {
        food,
        potion,
        coins
    }

    public void SetRewards() {
        rewards = new List<RewardType>();

        // Integer Random.Range excludes its upper bound. With 2 coin chests, food is 2 or 3 and
        // potion 2 or 1; with 3 coin chests, food is 2 and potion 1. The total is always six with
        // at least one potion.
        int coinTreasures = Random.Range(2, 4);
        int foodTreasures = Random.Range(2, 6 - coinTreasures);
        int potionTreasures = 6 - coinTreasures - foodTreasures;
        Debug.Log("COINS TREASURES: " + coinTreasures + ", FOOD TREASURES: " + foodTreasures + ", POTION TREASURES: " + potionTreasures);

        for (int i = 0; i < coinTreasures; i++) {
            rewards.Add(RewardType.coins);
        }
        for (int i = 0; i < foodTreasures; i++) {
            rewards.Add(RewardType.food);
        }
        for (int i = 0; i < potionTreasures; i++) {
            rewards.Add(RewardType.potion);
        }

        for (int i = 0; i < 3; i++) {
            // Three amounts, e.g. level 4 gives 70, 120 and 170; with at most three coin chests,
            // each one gets a distinct amount.
            int amount = (i + 1) * 50 + 5 * VariablesManager.level;
            coinAmounts.Add(amount);
        }

        // Each food or potion chest removes one ID, so these lists need at least as many IDs as
        // chests of that kind: up to 3 food and 2 potion.
        foodIDs = FoodManager.Instance.ReturnAllAvailableFoodIDs(false);
        potionIDs = FoodManager.Instance.ReturnAllAvailableFoodIDs(true);
        Debug.Log("PLAYER LEVEL: " + VariablesManager.level);
        Debug.Log("§§§§§§§§§§§§§§§§§§§§§§§§§§§§§§§§§§§§§§");
        for (int i = 0; i < foodIDs.Count; i++) {
            Debug.Log("ID: " + foodIDs[i]);
        }
        Debug.Log("---------------------------------------");
        for (int i = 0; i < potionIDs.Count; i++) {
            Debug.Log("ID: " + potionIDs[i]);
        }

        // Call order doesn't bias the result, because each call picks a random remaining type from
        // rewards.
        AssignRewardToTreasure(treasure1, 1);
        AssignRewardToTreasure(treasure2, 2);
        AssignRewardToTreasure(treasure3, 3);
        AssignRewardToTreasure(treasure4, 4);
        AssignRewardToTreasure(treasure5, 5);
        AssignRewardToTreasure(treasure6, 6);
        // After six draws the type pool is empty; clearing the value pools means the next roll
        // starts from freshly built amounts and IDs.
        coinAmounts.Clear();
        foodIDs.Clear();
        potionIDs.Clear();
        Debug.Log("-------------------------------------------");
    }

    void AssignRewardToTreasure(Transform treasure, int No) {
        RewardType rewardAssigned = RewardType.coins;
        int rewardValue = 0;
        // Picks a random remaining entry and removes it further down, so across six calls exactly
        // the generated counts of each type are handed out.
        int randomReward = Random.Range(0, rewards.Count);
        RewardType chosenReward = rewards[randomReward];
        switch (chosenReward) {
            case RewardType.coins:
                int randomAmount = Random.Range(0, coinAmounts.Count);
                Debug.Log("COINS AMOUNT: " + coinAmounts[randomAmount]);
                treasure.Find("RewardText").GetComponent<Text>().text = "+" + coinAmounts[randomAmount].ToString();
                treasure.Find("RewardImage").GetComponent<Image>().sprite = coin;
                rewardValue = coinAmounts[randomAmount];
                coinAmounts.RemoveAt(randomAmount);
                rewardAssigned = chosenReward;
                break;
            case RewardType.food:
                int randomFood = Random.Range(0, foodIDs.Count);
                // A quantity of 1 to 4, stored by chest number because each food chest overwrites
                // foodAmountToGive.
                foodAmountToGive = Random.Range(1, 5);
                foodAmountsShown[No] = foodAmountToGive;
                treasure.Find("RewardText").GetComponent<Text>().text = "+" + foodAmountToGive;
                Debug.Log("FOOD ID: " + foodIDs[randomFood]);
                treasure.Find("RewardImage").GetComponent<Image>().sprite = FoodManager.Instance.ReturnSpriteForID(foodIDs[randomFood]);
                rewardValue = foodIDs[randomFood];
                foodIDs.RemoveAt(randomFood);
                rewardAssigned = chosenReward;
                break;
            case RewardType.potion:
                int randomPotion = Random.Range(0, potionIDs.Count);
                // Potions always show and grant a single unit.
                treasure.Find("RewardText").GetComponent<Text>().text = "+1";
                Debug.Log("POTION ID: " + potionIDs[randomPotion]);
                treasure.Find("RewardImage").GetComponent<Image>().sprite = FoodManager.Instance.ReturnSpriteForID(potionIDs[randomPotion]);
                rewardValue = potionIDs[randomPotion];
                potionIDs.RemoveAt(randomPotion);
                rewardAssigned = chosenReward;
                break;
        }
        rewards.RemoveAt(randomReward);

        switch (No) {
            case 1:
                assignedReward1 = rewardAssigned;
                assignedRewardValue1 = rewardValue;
                break;
            case 2:
                assignedReward2 = rewardAssigned;
                assignedRewardValue2 = rewardValue;
                break;
            case 3:
                assignedReward3 = rewardAssigned;
                assignedRewardValue3 = rewardValue;
                break;
            case 4:
                assignedReward4 = rewardAssigned;
                assignedRewardValue4 = rewardValue;
                break;
            case 5:
                assignedReward5 = rewardAssigned;
                assignedRewardValue5 = rewardValue;
                break;
            case 6:
                assignedReward6 = rewardAssigned;
                assignedRewardValue6 = rewardValue;
                break;
        }
    }

    public void RewardChosen(int treasureNo) {
        if (canClickOnTreasure) {
            canClickOnTreasure = false;

            Debug.Log("assigned Reward: " + assignedReward1.ToString() + ", value: " + assignedRewardValue1);

            Transform treasuresHolder = transform.Find("AnimationHolder/TreasuresHolder");
            // The picked chest plays the clicked animation while the other five play the
            // not-clicked one.
            treasuresHolder.Find("Treasure" + treasureNo + "Holder/AnimationHolder").GetComponent<Animator>().Play("TreasureRewardClicked");
            for (int i = 1; i <= 6; i++) {
                if (i != treasureNo) {
                    treasuresHolder.Find("Treasure" + i + "Holder/AnimationHolder").GetComponent<Animator>().Play("TreasureRewardNotClicked");
                }
            }

            // Closes automatically after 5 seconds; CloseRewardScreen cancels this pending call
            // when the close button runs it first.
            Invoke("CloseRewardScreen", 5);
            // Restores the quantity shown on the picked chest, since later food draws overwrote
            // foodAmountToGive.
            foodAmountToGive = foodAmountsShown[treasureNo];
            switch (treasureNo) {
                case 1:
                    GiveTreasureReward(assignedReward1, assignedRewardValue1);
                    break;
                case 2:
                    GiveTreasureReward(assignedReward2, assignedRewardValue2);
                    break;
                case 3:
                    GiveTreasureReward(assignedReward3, assignedRewardValue3);
                    break;
                case 4:
                    GiveTreasureReward(assignedReward4, assignedRewardValue4);
                    break;
                case 5:
                    GiveTreasureReward(assignedReward5, assignedRewardValue5);
                    break;
                case 6:
                    GiveTreasureReward(assignedReward6, assignedRewardValue6);
                    break;
            }
            transform.Find("AnimationHolder/ButtonClose").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Coins go to money through UpdateMoney; food and potions add the item by ID with the quantity
    /// given.
    /// </summary>
    void GiveTreasureReward(RewardType assignedReward, int assignedRewardValue) {
        Debug.Log("assigned reward: " + assignedReward.ToString() + ", value: " + assignedRewardValue);
        switch (assignedReward) {
            case RewardType.coins:
                VariablesManager.Instance.UpdateMoney(assignedRewardValue);
                break;
            case RewardType.food:
                FoodManager.Instance.AddFoodWithID(assignedRewardValue, foodAmountToGive);
                break;
            case RewardType.potion:
                FoodManager.Instance.AddFoodWithID(assignedRewardValue, 1);
                break;
        }
    }

    public void CloseRewardScreen() {
        CancelInvoke("CloseRewardScreen");
        Transform treasuresHolder = transform.Find("AnimationHolder/TreasuresHolder");
        for (int i = 1; i <= 6; i++) {
            treasuresHolder.Find("Treasure" + i + "Holder/AnimationHolder").GetComponent<Animator>().Play("TreasureRewardIdle");
        }
        // The object is deactivated before the new roll; Transform.Find still reaches its inactive
        // children, so the chests and the close button are updated.
        this.gameObject.SetActive(false);
        // A new set is rolled now, so the chests are ready the next time the screen is shown.
        SetRewards();

        transform.Find("AnimationHolder/ButtonClose").gameObject.SetActive(false);

        // Turns the gesture blocker off and updates VariablesManager before clicks are allowed
        // again for the next roll.
        VariablesManager.Instance.EnableDisableGestureBlocker(false);
        VariablesManager.Instance.treasureRewardCheck = 4;
        ZenvirixCMS.Instance.IsVideoRewardAvailable(5);
        canClickOnTreasure = true;
    }
}
