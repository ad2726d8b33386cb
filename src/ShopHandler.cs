using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop that trades gold for a higher level cap, better dungeon odds, or a shorter level-up timer,
/// and turns buttons on or off each frame.
/// </summary>
public class ShopHandler : MonoBehaviour
{
    //Armazena a canvas que ativa a shop
    public GameObject shopCanvas;
    //Armazena a canvas que ativa a dungeon
    public GameObject dungeonCanvas;
    //Armazena o botão que ativa a shop
    public GameObject shopBtn;
    //Armazena o botão que ativa a dungeon
    public GameObject dungeonBtn;
    //Armazena o botão para comprar menos tempo para upar
    public GameObject lessTimeLevelUpBtn;
    //Armazena o botão para comprar aumentar o level do jogo
    public GameObject buyMoreLevelBtn;
    //Armazena o botão para comprar mais chances de vitória na dungeon 
    public GameObject buyProbSuccessBtn;

    //Chama o TimeHerHandler
    public TimeHeroHandler timeHeroHandler; //Chama o script
    //Chama o DungeonHandler
    public DungeonHandler dungeonHandler; //Chama o script

    //Armazena o preço para aumentar o nível
    public int moreLevelCost;
    //Armazena o preço para aumentar as chances de vitórias na dungeon
    public int probSuccessCost;
    //Armazena o preço para diminuir o tempo do level up
    public int lessTimeLevelUpCost;

    //Armazena o aumento do level
    public int maxLevelUpgrade;
    //Armazena o aumento na chace de vitória
    public int chanceToKillUpgrade;
    //Armazena o tempo do level up 
    public float timeToLevelUpUpgrade;

    // Start is called before the first frame update
    void Start()
    {
        timeHeroHandler.GetComponent<TimeHeroHandler>(); //Chama o script
        dungeonHandler.GetComponent<DungeonHandler>(); //Chama o script
    }

    // Update is called once per frame
    void Update()
    {
        //Se a variável timeToLevelUp for igual a variável timeToLevelUpUpgrade o botão será desativado
        if (timeHeroHandler.timeToLevelUp == timeToLevelUpUpgrade){
            lessTimeLevelUpBtn.GetComponent<Button>().interactable = false;
        }else{
            lessTimeLevelUpBtn.GetComponent<Button>().interactable = true;
        }

        //Se a variável maxLevel for igual a 50 o botão será desativado
        if(timeHeroHandler.maxLevel == 50){
            buyMoreLevelBtn.GetComponent<Button>().interactable = false;
        }else{
            buyMoreLevelBtn.GetComponent<Button>().interactable = true;
        }

        //Se a probabilidade de sucesso for maior ou igual a 100 o botão será desativado
        if(dungeonHandler.probabilityOfSuccess>=100f){
            buyProbSuccessBtn.GetComponent<Button>().interactable = false;
        }else{
            buyProbSuccessBtn.GetComponent<Button>().interactable = true;
        }
    }

    //Método que ativa a shop
    public void EnterShop() {

        timeHeroHandler.clickSound.Play();
        
        dungeonCanvas.SetActive(false); //A canvas da dungeon será desativada
        shopCanvas.SetActive(true); //A canvas da shop será ativada
        shopBtn.GetComponent<Button>().interactable = false; //O botão da shop será desativado
        dungeonBtn.GetComponent<Button>().interactable = true; //O botão da dungeon será ativado
    }

    //Método para aumentar o nível máximo
    public void BuyMoreLevel()
    {

        //Se a variável gold for maior ou igual a moreLevelCost
        if (timeHeroHandler.gold >= moreLevelCost)
        {
            //A variável gold receberá a subtração da variável gold com a variável moreLevelCost
            timeHeroHandler.gold = timeHeroHandler.gold - moreLevelCost;

            //A variável maxLevel receberá a soma da variável maxLevel com a variável maxLevelUpgrade
            timeHeroHandler.maxLevel += maxLevelUpgrade;
            //Inicia o audio 
            timeHeroHandler.buySound.Play();
        }
    }

    //Método para aumentar a probabilidade de sucesso
    public void BuyProbabilityOfSuccess()
    {
        
        //Se a variável gold for maior ou igual a probSuccessCost
        if (timeHeroHandler.gold >= probSuccessCost)
        {
            //A variável gold receberá a subtração da variável gold com a variável probSuccessCost
            timeHeroHandler.gold = timeHeroHandler.gold - probSuccessCost;

            //A variável chanceToKill receberá a soma da variável chanceToKill com a variável chanceToKillUpgrade
            dungeonHandler.chanceToKill += chanceToKillUpgrade;
            //Inicia o áudio
            timeHeroHandler.buySound.Play();
        }
    }

    //Método para diminuir o tempo do level up
    public void BuyLessTimeLevelUp()
    {
        
        //Se a variável gold for maior ou igual a lessTimeLevelUpCost
        if (timeHeroHandler.gold >= lessTimeLevelUpCost)
        {
            //A variável gold receberá a subtração da variável gold com a variável lessTimeLevelUpCost
            timeHeroHandler.gold = timeHeroHandler.gold - lessTimeLevelUpCost;

            //A variável timeToLevelUp receberá o valor de timeToLevelUpUpgrade
            timeHeroHandler.timeToLevelUp = timeToLevelUpUpgrade;

            //Desativa o botão
            lessTimeLevelUpBtn.GetComponent<Button>().interactable = false;
            //Ativa o áudio 
            timeHeroHandler.buySound.Play();
        }
    }

    //Método para sair da loja
    public void Exit()
    {
        timeHeroHandler.exitSound.Play(); //Inicia o áudio de clique de saída
        //Desativa a canvas da shop
        shopCanvas.SetActive(false);
        //Ativa o botão da shop
        shopBtn.GetComponent<Button>().interactable = true;
    }
}
