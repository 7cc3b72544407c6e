/*
 * Keeps the saved coin total and animates earned coins into the counter. AddCoins creates a coin
 * on the canvas of whichever controller exists and queues it. Update moves each queued coin to
 * endPoint over 0.5 s, then adds its amount, updates the text, saves "Coins", plays a sound,
 * refreshes the shop and hats, and destroys it. RemoveCoins subtracts and saves at once, with no
 * animation. Start must run before AddCoins because it creates the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinsBar : MonoBehaviour
{
    public UnityEngine.UI.Button addCoinsButton;
    public LerpColor lerpColor;
    public LerpScale lerpScale;
    public Text text;
    public int value;
    
    List<Coin> coins;
    Vector3 endPoint;

    // Start is called before the first frame update
    void Start()
    {
        coins = new List<Coin>();
        // The flight target, 7 units left of the bar.
        endPoint = new Vector3( -7f, 0, 0 ) + transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        for( int i = 0; i < coins.Count; i++ )
        {
            float timer = Time.time - coins[i].time;
            // Vector3.Lerp clamps the fraction to 1. At 0.25 s a coin is halfway.
            coins[i].gameObject.transform.position = Vector3.Lerp( coins[i].origin, endPoint, timer / 0.5f );
            if( timer >= 0.5f )
            {
                // save coins here
                value += coins[i].amount;
                text.text = value.ToString();
                SoundController.instance.PlaySound( Sounds.EarnCoin, 1, false, 0, 0 );
                CalneNor.SavedData.SetInt( "Coins", value );
                if( World.instance != null )
                {
                    World.instance.CheckForItemsToBuy();
                    World.instance.shopController.RefreshShop();
                }
                if( PostcardController.instance != null )
                {
                    PostcardController.instance.InitHats();
                }
                Destroy( coins[i].gameObject );
                // Decrementing i after RemoveAt keeps the next coin, which shifts into this index,
                // from being skipped.
                coins.RemoveAt( i );
                --i;
            }
        }   
    }

    public void RemoveCoins( int amount )
    {
        value -= amount;
        text.text = value.ToString();
        CalneNor.SavedData.SetInt( "Coins", value );
    }

    public void CoinsNotEnough()
    {
        lerpColor.StartLerp();
        lerpScale.StartLerp();
    }

    public void AddCoins( int amount, Vector3 pos )
    {
        Vector3 screenPoint = Camera.main.WorldToScreenPoint( pos );
        // In this else-if chain only the first controller found gets a coin.
        if( JumperControllerV2.instance != null )
        {
            GameObject coin = GameObject.Instantiate( JumperControllerV2.instance.prefabFXCoin, screenPoint, Quaternion.identity );
            coin.transform.SetParent( JumperControllerV2.instance.canvas.transform );
            coin.transform.localScale = new Vector3( 1f, 1f, 1f );
            Coin c = (Coin)coin.GetComponent( typeof( Coin ) );
            c.amount = amount;
            c.origin = coin.transform.position;
            c.time = Time.time;
            coins.Add( c );
        }
        else if( SequenceController.instance != null )
        {
            GameObject coin = GameObject.Instantiate( SequenceController.instance.prefabCoin, screenPoint, Quaternion.identity );
            coin.transform.SetParent( SequenceController.instance.canvas.transform );
            coin.transform.localScale = new Vector3( 1f, 1f, 1f );
            Coin c = (Coin)coin.GetComponent( typeof( Coin ) );
            c.amount = amount;
            c.origin = coin.transform.position;
            c.time = Time.time;
            coins.Add( c );
        }
        else if( World.instance != null )
        {
            GameObject coin = GameObject.Instantiate( World.instance.prefabCoin, screenPoint, Quaternion.identity );
            coin.transform.SetParent( World.uiContainer.transform );
            coin.transform.localScale = new Vector3( 1f, 1f, 1f );
            Coin c = (Coin)coin.GetComponent( typeof( Coin ) );
            c.amount = amount;
            c.origin = coin.transform.position;
            c.time = Time.time;
            coins.Add( c );
        }
        if( BasketballGameController.instance != null )
        {
            // Moves the target onto the bar itself. The change stays for every later coin.
            endPoint = new Vector3( -0f, 0, 0 ) + transform.position;
            // Uses the world position as given, without converting it to a screen point.
            screenPoint = pos;
            GameObject coin = GameObject.Instantiate( BasketballGameController.instance.prefabCoin, screenPoint, Quaternion.identity );
            coin.transform.SetParent( BasketballGameController.instance.canvas.transform, true );
            coin.transform.localScale = new Vector3( 1f, 1f, 1f );
            Coin c = (Coin)coin.GetComponent( typeof( Coin ) );
            c.amount = amount;
            c.origin = coin.transform.position;
            c.time = Time.time;
            coins.Add( c );
        }
        if( PostcardController.instance != null )
        {
            screenPoint = pos;
            GameObject coin = GameObject.Instantiate( PostcardController.instance.prefabCoin, screenPoint, Quaternion.identity );
            coin.transform.SetParent( PostcardController.instance.canvas.transform );
            coin.transform.localScale = new Vector3( 1f, 1f, 1f );
            Coin c = (Coin)coin.GetComponent( typeof( Coin ) );
            c.amount = amount;
            c.origin = coin.transform.position;
            c.time = Time.time;
            coins.Add( c );
        }
    }
}
