/*
 * Exposes translated short quest descriptions as static, get-only string properties, one per key.
 * Each property passes its own name, as a string literal, to Get and returns whatever Get returns.
 * Nothing is stored here, so every read goes straight through to Get, and two reads can differ if
 * Get's answer changes between them. The properties are independent of one another and need no
 * call order. Their order in the source follows a character-by-character comparison of the names
 * rather than numeric order; this only matters for finding or inserting an entry, not for
 * behaviour.
 */
namespace I2.Loc {
	public static partial class ScriptLocalization {
		/// <summary>
		/// Each property has only a get accessor, so callers can read it but not assign to it; an
		/// assignment is a compile error. The body has no backing field and no cache: the literal
		/// is handed to Get on every read. The literal must match the property name exactly. The
		/// compiler checks the name but not the string, so a typo in the literal still compiles and
		/// quietly asks Get for a different key.
		/// </summary>
		public static string QuestShortDescription492 { get {return Get ("QuestShortDescription492"); }}
		/// <summary>
		/// The digits in 492 and 493 have no numeric meaning in code; they are just characters
		/// inside the key. Changing a number means editing the property name, the literal and every
		/// caller that uses the old name, all together.
		/// </summary>
		public static string QuestShortDescription493 { get {return Get ("QuestShortDescription493"); }}
		public static string QuestShortDescription494 { get {return Get ("QuestShortDescription494"); }}
		public static string QuestShortDescription495 { get {return Get ("QuestShortDescription495"); }}
		public static string QuestShortDescription496 { get {return Get ("QuestShortDescription496"); }}
		public static string QuestShortDescription497 { get {return Get ("QuestShortDescription497"); }}
		public static string QuestShortDescription498 { get {return Get ("QuestShortDescription498"); }}
		public static string QuestShortDescription499 { get {return Get ("QuestShortDescription499"); }}
		/// <summary>
		/// The entry for 5 follows 499 rather than 500 because the names are ordered as strings.
		/// After the shared prefix, the next character of "499" is '4' and that of "5" is '5', and
		/// '4' sorts first. This order only helps a reader find an entry; the compiler does not
		/// care where a property sits.
		/// </summary>
		public static string QuestShortDescription5 { get {return Get ("QuestShortDescription5"); }}
		/// <summary>
		/// "QuestShortDescription50" comes right after "QuestShortDescription5" and before
		/// "QuestShortDescription500" because a string that is a prefix of another sorts first: "5"
		/// &lt; "50" &lt; "500". Treat the numbers as text when inserting a new entry, or the list
		/// stops following this pattern.
		/// </summary>
		public static string QuestShortDescription50 { get {return Get ("QuestShortDescription50"); }}
		/// <summary>
		/// Like every entry, this one returns Get's result unchanged. Nothing here substitutes
		/// fallback text for a null or empty result, so a caller that needs non-empty text must
		/// check what comes back.
		/// </summary>
		public static string QuestShortDescription500 { get {return Get ("QuestShortDescription500"); }}
		public static string QuestShortDescription501 { get {return Get ("QuestShortDescription501"); }}
		public static string QuestShortDescription502 { get {return Get ("QuestShortDescription502"); }}
		public static string QuestShortDescription503 { get {return Get ("QuestShortDescription503"); }}
		public static string QuestShortDescription504 { get {return Get ("QuestShortDescription504"); }}
		public static string QuestShortDescription505 { get {return Get ("QuestShortDescription505"); }}
		public static string QuestShortDescription506 { get {return Get ("QuestShortDescription506"); }}
		public static string QuestShortDescription507 { get {return Get ("QuestShortDescription507"); }}
		public static string QuestShortDescription508 { get {return Get ("QuestShortDescription508"); }}
		public static string QuestShortDescription509 { get {return Get ("QuestShortDescription509"); }}
		/// <summary>
		/// "51" lands after "509". Comparing "509" with "51", the second characters are '0' and
		/// '1', and '0' is smaller, so every 50x key comes first. "51" then comes before "510"
		/// because it is a prefix of it.
		/// </summary>
		public static string QuestShortDescription51 { get {return Get ("QuestShortDescription51"); }}
		public static string QuestShortDescription510 { get {return Get ("QuestShortDescription510"); }}
		public static string QuestShortDescription511 { get {return Get ("QuestShortDescription511"); }}
		public static string QuestShortDescription512 { get {return Get ("QuestShortDescription512"); }}
		public static string QuestShortDescription513 { get {return Get ("QuestShortDescription513"); }}
		public static string QuestShortDescription514 { get {return Get ("QuestShortDescription514"); }}
		public static string QuestShortDescription515 { get {return Get ("QuestShortDescription515"); }}
		public static string QuestShortDescription516 { get {return Get ("QuestShortDescription516"); }}
		public static string QuestShortDescription517 { get {return Get ("QuestShortDescription517"); }}
		public static string QuestShortDescription518 { get {return Get ("QuestShortDescription518"); }}
		public static string QuestShortDescription519 { get {return Get ("QuestShortDescription519"); }}
		/// <summary>
		/// The key is a compile-time constant string, so a read builds no new string for the key.
		/// The cost of a read is whatever Get spends on the lookup, so code that reads an entry
		/// many times per frame repeats that lookup each time.
		/// </summary>
		public static string QuestShortDescription52 { get {return Get ("QuestShortDescription52"); }}
		public static string QuestShortDescription520 { get {return Get ("QuestShortDescription520"); }}
		public static string QuestShortDescription521 { get {return Get ("QuestShortDescription521"); }}
		public static string QuestShortDescription522 { get {return Get ("QuestShortDescription522"); }}
		public static string QuestShortDescription523 { get {return Get ("QuestShortDescription523"); }}
		public static string QuestShortDescription524 { get {return Get ("QuestShortDescription524"); }}
		public static string QuestShortDescription525 { get {return Get ("QuestShortDescription525"); }}
		public static string QuestShortDescription526 { get {return Get ("QuestShortDescription526"); }}
		public static string QuestShortDescription527 { get {return Get ("QuestShortDescription527"); }}
		public static string QuestShortDescription528 { get {return Get ("QuestShortDescription528"); }}
		public static string QuestShortDescription529 { get {return Get ("QuestShortDescription529"); }}
		/// <summary>
		/// "53" follows "529" by the same rule. At the second character, '2' sorts before '3', so
		/// every 52x key is placed ahead of it, and it comes before "530".
		/// </summary>
		public static string QuestShortDescription53 { get {return Get ("QuestShortDescription53"); }}
		public static string QuestShortDescription530 { get {return Get ("QuestShortDescription530"); }}
		public static string QuestShortDescription531 { get {return Get ("QuestShortDescription531"); }}
		public static string QuestShortDescription532 { get {return Get ("QuestShortDescription532"); }}
		public static string QuestShortDescription533 { get {return Get ("QuestShortDescription533"); }}
		public static string QuestShortDescription534 { get {return Get ("QuestShortDescription534"); }}
		public static string QuestShortDescription535 { get {return Get ("QuestShortDescription535"); }}
		public static string QuestShortDescription536 { get {return Get ("QuestShortDescription536"); }}
		public static string QuestShortDescription537 { get {return Get ("QuestShortDescription537"); }}
		public static string QuestShortDescription538 { get {return Get ("QuestShortDescription538"); }}
		public static string QuestShortDescription539 { get {return Get ("QuestShortDescription539"); }}
		/// <summary>
		/// These getters write no shared state. Reading several of them from different places at
		/// the same time touches nothing in this class beyond the calls to Get.
		/// </summary>
		public static string QuestShortDescription54 { get {return Get ("QuestShortDescription54"); }}
		public static string QuestShortDescription540 { get {return Get ("QuestShortDescription540"); }}
		public static string QuestShortDescription541 { get {return Get ("QuestShortDescription541"); }}
		public static string QuestShortDescription542 { get {return Get ("QuestShortDescription542"); }}
		public static string QuestShortDescription543 { get {return Get ("QuestShortDescription543"); }}
		public static string QuestShortDescription544 { get {return Get ("QuestShortDescription544"); }}
		public static string QuestShortDescription545 { get {return Get ("QuestShortDescription545"); }}
		public static string QuestShortDescription546 { get {return Get ("QuestShortDescription546"); }}
		public static string QuestShortDescription547 { get {return Get ("QuestShortDescription547"); }}
		public static string QuestShortDescription548 { get {return Get ("QuestShortDescription548"); }}
		public static string QuestShortDescription549 { get {return Get ("QuestShortDescription549"); }}
		/// <summary>
		/// "55" follows "549" because '4' sorts before '5' at the second character, and it precedes
		/// "550" as a prefix of it. The same two rules place every two-digit entry in this list.
		/// </summary>
		public static string QuestShortDescription55 { get {return Get ("QuestShortDescription55"); }}
		public static string QuestShortDescription550 { get {return Get ("QuestShortDescription550"); }}
		public static string QuestShortDescription551 { get {return Get ("QuestShortDescription551"); }}
		public static string QuestShortDescription552 { get {return Get ("QuestShortDescription552"); }}
		public static string QuestShortDescription553 { get {return Get ("QuestShortDescription553"); }}
		public static string QuestShortDescription554 { get {return Get ("QuestShortDescription554"); }}
		public static string QuestShortDescription555 { get {return Get ("QuestShortDescription555"); }}
		public static string QuestShortDescription556 { get {return Get ("QuestShortDescription556"); }}
		public static string QuestShortDescription557 { get {return Get ("QuestShortDescription557"); }}
		public static string QuestShortDescription558 { get {return Get ("QuestShortDescription558"); }}
		public static string QuestShortDescription559 { get {return Get ("QuestShortDescription559"); }}
		public static string QuestShortDescription56 { get {return Get ("QuestShortDescription56"); }}
		public static string QuestShortDescription560 { get {return Get ("QuestShortDescription560"); }}
		public static string QuestShortDescription561 { get {return Get ("QuestShortDescription561"); }}
		public static string QuestShortDescription562 { get {return Get ("QuestShortDescription562"); }}
		public static string QuestShortDescription563 { get {return Get ("QuestShortDescription563"); }}
		public static string QuestShortDescription564 { get {return Get ("QuestShortDescription564"); }}
		public static string QuestShortDescription565 { get {return Get ("QuestShortDescription565"); }}
		public static string QuestShortDescription566 { get {return Get ("QuestShortDescription566"); }}
		public static string QuestShortDescription567 { get {return Get ("QuestShortDescription567"); }}
		public static string QuestShortDescription568 { get {return Get ("QuestShortDescription568"); }}
		public static string QuestShortDescription569 { get {return Get ("QuestShortDescription569"); }}
		/// <summary>
		/// A caller that stores the returned string in a field keeps the text as it was at the
		/// moment of the read. Reading the property again is how to get whatever Get returns later,
		/// for example after the current language changes.
		/// </summary>
		public static string QuestShortDescription57 { get {return Get ("QuestShortDescription57"); }}
		public static string QuestShortDescription570 { get {return Get ("QuestShortDescription570"); }}
		public static string QuestShortDescription571 { get {return Get ("QuestShortDescription571"); }}
		public static string QuestShortDescription572 { get {return Get ("QuestShortDescription572"); }}
		public static string QuestShortDescription573 { get {return Get ("QuestShortDescription573"); }}
		public static string QuestShortDescription574 { get {return Get ("QuestShortDescription574"); }}
		public static string QuestShortDescription575 { get {return Get ("QuestShortDescription575"); }}
		public static string QuestShortDescription576 { get {return Get ("QuestShortDescription576"); }}
		public static string QuestShortDescription577 { get {return Get ("QuestShortDescription577"); }}
		public static string QuestShortDescription578 { get {return Get ("QuestShortDescription578"); }}
		public static string QuestShortDescription579 { get {return Get ("QuestShortDescription579"); }}
		/// <summary>
		/// "58" follows "579" because '7' sorts before '8' at the second character.
		/// </summary>
		public static string QuestShortDescription58 { get {return Get ("QuestShortDescription58"); }}
		public static string QuestShortDescription580 { get {return Get ("QuestShortDescription580"); }}
		public static string QuestShortDescription581 { get {return Get ("QuestShortDescription581"); }}
		public static string QuestShortDescription582 { get {return Get ("QuestShortDescription582"); }}
		public static string QuestShortDescription583 { get {return Get ("QuestShortDescription583"); }}
		public static string QuestShortDescription584 { get {return Get ("QuestShortDescription584"); }}
		public static string QuestShortDescription585 { get {return Get ("QuestShortDescription585"); }}
		public static string QuestShortDescription586 { get {return Get ("QuestShortDescription586"); }}
		public static string QuestShortDescription587 { get {return Get ("QuestShortDescription587"); }}
		public static string QuestShortDescription588 { get {return Get ("QuestShortDescription588"); }}
		public static string QuestShortDescription589 { get {return Get ("QuestShortDescription589"); }}
		public static string QuestShortDescription590 { get {return Get ("QuestShortDescription590"); }}
		public static string QuestShortDescription591 { get {return Get ("QuestShortDescription591"); }}
		public static string QuestShortDescription592 { get {return Get ("QuestShortDescription592"); }}
		public static string QuestShortDescription593 { get {return Get ("QuestShortDescription593"); }}
		public static string QuestShortDescription594 { get {return Get ("QuestShortDescription594"); }}
		public static string QuestShortDescription595 { get {return Get ("QuestShortDescription595"); }}
		public static string QuestShortDescription596 { get {return Get ("QuestShortDescription596"); }}
		public static string QuestShortDescription597 { get {return Get ("QuestShortDescription597"); }}
		public static string QuestShortDescription598 { get {return Get ("QuestShortDescription598"); }}
		public static string QuestShortDescription599 { get {return Get ("QuestShortDescription599"); }}
		/// <summary>
		/// "6" follows "599" for the same reason that "5" followed "499": at the first differing
		/// character, '5' sorts before '6', and a one-character key comes before every longer key
		/// that begins with it.
		/// </summary>
		public static string QuestShortDescription6 { get {return Get ("QuestShortDescription6"); }}
		public static string QuestShortDescription60 { get {return Get ("QuestShortDescription60"); }}
		public static string QuestShortDescription600 { get {return Get ("QuestShortDescription600"); }}
		public static string QuestShortDescription601 { get {return Get ("QuestShortDescription601"); }}
		public static string QuestShortDescription602 { get {return Get ("QuestShortDescription602"); }}
		public static string QuestShortDescription603 { get {return Get ("QuestShortDescription603"); }}
		public static string QuestShortDescription604 { get {return Get ("QuestShortDescription604"); }}
		public static string QuestShortDescription605 { get {return Get ("QuestShortDescription605"); }}
		public static string QuestShortDescription606 { get {return Get ("QuestShortDescription606"); }}
		public static string QuestShortDescription607 { get {return Get ("QuestShortDescription607"); }}
		public static string QuestShortDescription608 { get {return Get ("QuestShortDescription608"); }}
		public static string QuestShortDescription609 { get {return Get ("QuestShortDescription609"); }}
		/// <summary>
		/// "61" follows "609" because '0' sorts before '1' at the second character, and it precedes
		/// "610" as a prefix of it.
		/// </summary>
		public static string QuestShortDescription61 { get {return Get ("QuestShortDescription61"); }}
		public static string QuestShortDescription610 { get {return Get ("QuestShortDescription610"); }}
		public static string QuestShortDescription611 { get {return Get ("QuestShortDescription611"); }}
		public static string QuestShortDescription612 { get {return Get ("QuestShortDescription612"); }}
		public static string QuestShortDescription613 { get {return Get ("QuestShortDescription613"); }}
		public static string QuestShortDescription614 { get {return Get ("QuestShortDescription614"); }}
		public static string QuestShortDescription615 { get {return Get ("QuestShortDescription615"); }}
		public static string QuestShortDescription616 { get {return Get ("QuestShortDescription616"); }}
		public static string QuestShortDescription617 { get {return Get ("QuestShortDescription617"); }}
		public static string QuestShortDescription618 { get {return Get ("QuestShortDescription618"); }}
		public static string QuestShortDescription619 { get {return Get ("QuestShortDescription619"); }}
		public static string QuestShortDescription620 { get {return Get ("QuestShortDescription620"); }}
		public static string QuestShortDescription621 { get {return Get ("QuestShortDescription621"); }}
		public static string QuestShortDescription622 { get {return Get ("QuestShortDescription622"); }}
		public static string QuestShortDescription623 { get {return Get ("QuestShortDescription623"); }}
		public static string QuestShortDescription624 { get {return Get ("QuestShortDescription624"); }}
		public static string QuestShortDescription625 { get {return Get ("QuestShortDescription625"); }}
		public static string QuestShortDescription626 { get {return Get ("QuestShortDescription626"); }}
		public static string QuestShortDescription627 { get {return Get ("QuestShortDescription627"); }}
		public static string QuestShortDescription628 { get {return Get ("QuestShortDescription628"); }}
		public static string QuestShortDescription629 { get {return Get ("QuestShortDescription629"); }}
		/// <summary>
		/// "63" follows "629": at the second character, '2' is smaller than '3', so all 62x keys
		/// sort ahead of it.
		/// </summary>
		public static string QuestShortDescription63 { get {return Get ("QuestShortDescription63"); }}
		public static string QuestShortDescription630 { get {return Get ("QuestShortDescription630"); }}
		public static string QuestShortDescription631 { get {return Get ("QuestShortDescription631"); }}
		public static string QuestShortDescription632 { get {return Get ("QuestShortDescription632"); }}
		public static string QuestShortDescription633 { get {return Get ("QuestShortDescription633"); }}
		public static string QuestShortDescription634 { get {return Get ("QuestShortDescription634"); }}
		public static string QuestShortDescription635 { get {return Get ("QuestShortDescription635"); }}
		public static string QuestShortDescription636 { get {return Get ("QuestShortDescription636"); }}
		public static string QuestShortDescription637 { get {return Get ("QuestShortDescription637"); }}
		public static string QuestShortDescription638 { get {return Get ("QuestShortDescription638"); }}
		public static string QuestShortDescription639 { get {return Get ("QuestShortDescription639"); }}
		/// <summary>
		/// "64" follows "639" by the same second-character comparison of '3' against '4', and it
		/// precedes "640".
		/// </summary>
		public static string QuestShortDescription64 { get {return Get ("QuestShortDescription64"); }}
		public static string QuestShortDescription640 { get {return Get ("QuestShortDescription640"); }}
		public static string QuestShortDescription641 { get {return Get ("QuestShortDescription641"); }}
		public static string QuestShortDescription642 { get {return Get ("QuestShortDescription642"); }}
		public static string QuestShortDescription643 { get {return Get ("QuestShortDescription643"); }}
		public static string QuestShortDescription644 { get {return Get ("QuestShortDescription644"); }}
		public static string QuestShortDescription645 { get {return Get ("QuestShortDescription645"); }}
		public static string QuestShortDescription646 { get {return Get ("QuestShortDescription646"); }}
		public static string QuestShortDescription647 { get {return Get ("QuestShortDescription647"); }}
		public static string QuestShortDescription648 { get {return Get ("QuestShortDescription648"); }}
		public static string QuestShortDescription649 { get {return Get ("QuestShortDescription649"); }}
		/// <summary>
		/// "65" follows "649" because '4' sorts before '5' at the second character.
		/// </summary>
		public static string QuestShortDescription65 { get {return Get ("QuestShortDescription65"); }}
		public static string QuestShortDescription650 { get {return Get ("QuestShortDescription650"); }}
		public static string QuestShortDescription651 { get {return Get ("QuestShortDescription651"); }}
		public static string QuestShortDescription652 { get {return Get ("QuestShortDescription652"); }}
		public static string QuestShortDescription653 { get {return Get ("QuestShortDescription653"); }}
		public static string QuestShortDescription654 { get {return Get ("QuestShortDescription654"); }}
		public static string QuestShortDescription655 { get {return Get ("QuestShortDescription655"); }}
		public static string QuestShortDescription656 { get {return Get ("QuestShortDescription656"); }}
		public static string QuestShortDescription657 { get {return Get ("QuestShortDescription657"); }}
		public static string QuestShortDescription658 { get {return Get ("QuestShortDescription658"); }}
		public static string QuestShortDescription659 { get {return Get ("QuestShortDescription659"); }}
		public static string QuestShortDescription660 { get {return Get ("QuestShortDescription660"); }}
		public static string QuestShortDescription661 { get {return Get ("QuestShortDescription661"); }}
		public static string QuestShortDescription662 { get {return Get ("QuestShortDescription662"); }}
		public static string QuestShortDescription663 { get {return Get ("QuestShortDescription663"); }}
		public static string QuestShortDescription664 { get {return Get ("QuestShortDescription664"); }}
		public static string QuestShortDescription665 { get {return Get ("QuestShortDescription665"); }}
		public static string QuestShortDescription666 { get {return Get ("QuestShortDescription666"); }}
		public static string QuestShortDescription667 { get {return Get ("QuestShortDescription667"); }}
		public static string QuestShortDescription668 { get {return Get ("QuestShortDescription668"); }}
		public static string QuestShortDescription669 { get {return Get ("QuestShortDescription669"); }}
		public static string QuestShortDescription670 { get {return Get ("QuestShortDescription670"); }}
		public static string QuestShortDescription671 { get {return Get ("QuestShortDescription671"); }}
		public static string QuestShortDescription672 { get {return Get ("QuestShortDescription672"); }}
		public static string QuestShortDescription673 { get {return Get ("QuestShortDescription673"); }}
		public static string QuestShortDescription674 { get {return Get ("QuestShortDescription674"); }}
		public static string QuestShortDescription675 { get {return Get ("QuestShortDescription675"); }}
		public static string QuestShortDescription676 { get {return Get ("QuestShortDescription676"); }}
		public static string QuestShortDescription677 { get {return Get ("QuestShortDescription677"); }}
		public static string QuestShortDescription678 { get {return Get ("QuestShortDescription678"); }}
		public static string QuestShortDescription679 { get {return Get ("QuestShortDescription679"); }}
		public static string QuestShortDescription680 { get {return Get ("QuestShortDescription680"); }}
		public static string QuestShortDescription681 { get {return Get ("QuestShortDescription681"); }}
		public static string QuestShortDescription682 { get {return Get ("QuestShortDescription682"); }}
		public static string QuestShortDescription683 { get {return Get ("QuestShortDescription683"); }}
		public static string QuestShortDescription684 { get {return Get ("QuestShortDescription684"); }}
		public static string QuestShortDescription685 { get {return Get ("QuestShortDescription685"); }}
		public static string QuestShortDescription686 { get {return Get ("QuestShortDescription686"); }}
		public static string QuestShortDescription687 { get {return Get ("QuestShortDescription687"); }}
		public static string QuestShortDescription688 { get {return Get ("QuestShortDescription688"); }}
		public static string QuestShortDescription689 { get {return Get ("QuestShortDescription689"); }}
		public static string QuestShortDescription690 { get {return Get ("QuestShortDescription690"); }}
		public static string QuestShortDescription691 { get {return Get ("QuestShortDescription691"); }}
		public static string QuestShortDescription692 { get {return Get ("QuestShortDescription692"); }}
		public static string QuestShortDescription693 { get {return Get ("QuestShortDescription693"); }}
		public static string QuestShortDescription694 { get {return Get ("QuestShortDescription694"); }}
		public static string QuestShortDescription695 { get {return Get ("QuestShortDescription695"); }}
		public static string QuestShortDescription696 { get {return Get ("QuestShortDescription696"); }}
		public static string QuestShortDescription697 { get {return Get ("QuestShortDescription697"); }}
		public static string QuestShortDescription698 { get {return Get ("QuestShortDescription698"); }}
		public static string QuestShortDescription699 { get {return Get ("QuestShortDescription699"); }}
		/// <summary>
		/// "7" follows "699": the first characters differ, '6' against '7', so everything beginning
		/// with 6 comes first, and "7" comes before "700" because it is a prefix of it.
		/// </summary>
		public static string QuestShortDescription7 { get {return Get ("QuestShortDescription7"); }}
		public static string QuestShortDescription700 { get {return Get ("QuestShortDescription700"); }}
		public static string QuestShortDescription701 { get {return Get ("QuestShortDescription701"); }}
		public static string QuestShortDescription702 { get {return Get ("QuestShortDescription702"); }}
		public static string QuestShortDescription703 { get {return Get ("QuestShortDescription703"); }}
		public static string QuestShortDescription704 { get {return Get ("QuestShortDescription704"); }}
		public static string QuestShortDescription705 { get {return Get ("QuestShortDescription705"); }}
		public static string QuestShortDescription706 { get {return Get ("QuestShortDescription706"); }}
		public static string QuestShortDescription707 { get {return Get ("QuestShortDescription707"); }}
		public static string QuestShortDescription708 { get {return Get ("QuestShortDescription708"); }}
		public static string QuestShortDescription709 { get {return Get ("QuestShortDescription709"); }}
		public static string QuestShortDescription710 { get {return Get ("QuestShortDescription710"); }}
		public static string QuestShortDescription711 { get {return Get ("QuestShortDescription711"); }}
		public static string QuestShortDescription712 { get {return Get ("QuestShortDescription712"); }}
		public static string QuestShortDescription713 { get {return Get ("QuestShortDescription713"); }}
		public static string QuestShortDescription714 { get {return Get ("QuestShortDescription714"); }}
		public static string QuestShortDescription715 { get {return Get ("QuestShortDescription715"); }}
		public static string QuestShortDescription716 { get {return Get ("QuestShortDescription716"); }}
		public static string QuestShortDescription717 { get {return Get ("QuestShortDescription717"); }}
		public static string QuestShortDescription718 { get {return Get ("QuestShortDescription718"); }}
		public static string QuestShortDescription719 { get {return Get ("QuestShortDescription719"); }}
		/// <summary>
		/// "72" follows "719": at the second character, '1' sorts before '2'.
		/// </summary>
		public static string QuestShortDescription72 { get {return Get ("QuestShortDescription72"); }}
		public static string QuestShortDescription720 { get {return Get ("QuestShortDescription720"); }}
		public static string QuestShortDescription721 { get {return Get ("QuestShortDescription721"); }}
		public static string QuestShortDescription722 { get {return Get ("QuestShortDescription722"); }}
		public static string QuestShortDescription723 { get {return Get ("QuestShortDescription723"); }}
		public static string QuestShortDescription724 { get {return Get ("QuestShortDescription724"); }}
		public static string QuestShortDescription725 { get {return Get ("QuestShortDescription725"); }}
		public static string QuestShortDescription726 { get {return Get ("QuestShortDescription726"); }}
		public static string QuestShortDescription727 { get {return Get ("QuestShortDescription727"); }}
		public static string QuestShortDescription728 { get {return Get ("QuestShortDescription728"); }}
		public static string QuestShortDescription729 { get {return Get ("QuestShortDescription729"); }}
		public static string QuestShortDescription730 { get {return Get ("QuestShortDescription730"); }}
		public static string QuestShortDescription731 { get {return Get ("QuestShortDescription731"); }}
		public static string QuestShortDescription732 { get {return Get ("QuestShortDescription732"); }}
		public static string QuestShortDescription733 { get {return Get ("QuestShortDescription733"); }}
		public static string QuestShortDescription734 { get {return Get ("QuestShortDescription734"); }}
		public static string QuestShortDescription735 { get {return Get ("QuestShortDescription735"); }}
		public static string QuestShortDescription736 { get {return Get ("QuestShortDescription736"); }}
		public static string QuestShortDescription737 { get {return Get ("QuestShortDescription737"); }}
		public static string QuestShortDescription738 { get {return Get ("QuestShortDescription738"); }}
		public static string QuestShortDescription739 { get {return Get ("QuestShortDescription739"); }}
		/// <summary>
		/// "74" follows "739": at the second character, '3' sorts before '4'.
		/// </summary>
		public static string QuestShortDescription74 { get {return Get ("QuestShortDescription74"); }}
		public static string QuestShortDescription740 { get {return Get ("QuestShortDescription740"); }}
		public static string QuestShortDescription741 { get {return Get ("QuestShortDescription741"); }}
		public static string QuestShortDescription742 { get {return Get ("QuestShortDescription742"); }}
		public static string QuestShortDescription743 { get {return Get ("QuestShortDescription743"); }}
		public static string QuestShortDescription744 { get {return Get ("QuestShortDescription744"); }}
		public static string QuestShortDescription745 { get {return Get ("QuestShortDescription745"); }}
		public static string QuestShortDescription746 { get {return Get ("QuestShortDescription746"); }}
		public static string QuestShortDescription747 { get {return Get ("QuestShortDescription747"); }}
		public static string QuestShortDescription748 { get {return Get ("QuestShortDescription748"); }}
		public static string QuestShortDescription749 { get {return Get ("QuestShortDescription749"); }}
		public static string QuestShortDescription750 { get {return Get ("QuestShortDescription750"); }}
		public static string QuestShortDescription751 { get {return Get ("QuestShortDescription751"); }}
		public static string QuestShortDescription752 { get {return Get ("QuestShortDescription752"); }}
		public static string QuestShortDescription753 { get {return Get ("QuestShortDescription753"); }}
		public static string QuestShortDescription754 { get {return Get ("QuestShortDescription754"); }}
		/// <summary>
		/// "78" follows "754": at the second character, '5' sorts before '8', so every 75x key
		/// comes first.
		/// </summary>
		public static string QuestShortDescription78 { get {return Get ("QuestShortDescription78"); }}
		/// <summary>
		/// "782" follows "78" because "78" is a prefix of it, and a shorter prefix always sorts
		/// ahead of the longer string.
		/// </summary>
		public static string QuestShortDescription782 { get {return Get ("QuestShortDescription782"); }}
		public static string QuestShortDescription783 { get {return Get ("QuestShortDescription783"); }}
		public static string QuestShortDescription784 { get {return Get ("QuestShortDescription784"); }}
		public static string QuestShortDescription785 { get {return Get ("QuestShortDescription785"); }}
		public static string QuestShortDescription786 { get {return Get ("QuestShortDescription786"); }}
		public static string QuestShortDescription787 { get {return Get ("QuestShortDescription787"); }}
		public static string QuestShortDescription788 { get {return Get ("QuestShortDescription788"); }}
		public static string QuestShortDescription789 { get {return Get ("QuestShortDescription789"); }}
		/// <summary>
		/// "79" follows "789": at the second character, '8' sorts before '9'. It comes before "790"
		/// as a prefix of it.
		/// </summary>
		public static string QuestShortDescription79 { get {return Get ("QuestShortDescription79"); }}
		public static string QuestShortDescription790 { get {return Get ("QuestShortDescription790"); }}
		public static string QuestShortDescription791 { get {return Get ("QuestShortDescription791"); }}
		public static string QuestShortDescription792 { get {return Get ("QuestShortDescription792"); }}
		public static string QuestShortDescription793 { get {return Get ("QuestShortDescription793"); }}
		public static string QuestShortDescription794 { get {return Get ("QuestShortDescription794"); }}
		public static string QuestShortDescription795 { get {return Get ("QuestShortDescription795"); }}
		public static string QuestShortDescription796 { get {return Get ("QuestShortDescription796"); }}
		public static string QuestShortDescription797 { get {return Get ("QuestShortDescription797"); }}
		public static string QuestShortDescription798 { get {return Get ("QuestShortDescription798"); }}
		public static string QuestShortDescription799 { get {return Get ("QuestShortDescription799"); }}
		/// <summary>
		/// "8" follows "799": the first characters differ, '7' against '8', and "8" then precedes
		/// "800" as a prefix of it.
		/// </summary>
		public static string QuestShortDescription8 { get {return Get ("QuestShortDescription8"); }}
		public static string QuestShortDescription800 { get {return Get ("QuestShortDescription800"); }}
		public static string QuestShortDescription801 { get {return Get ("QuestShortDescription801"); }}
		public static string QuestShortDescription802 { get {return Get ("QuestShortDescription802"); }}
		public static string QuestShortDescription803 { get {return Get ("QuestShortDescription803"); }}
		public static string QuestShortDescription804 { get {return Get ("QuestShortDescription804"); }}
		public static string QuestShortDescription805 { get {return Get ("QuestShortDescription805"); }}
		public static string QuestShortDescription806 { get {return Get ("QuestShortDescription806"); }}
		public static string QuestShortDescription807 { get {return Get ("QuestShortDescription807"); }}
		public static string QuestShortDescription808 { get {return Get ("QuestShortDescription808"); }}
		public static string QuestShortDescription809 { get {return Get ("QuestShortDescription809"); }}
		/// <summary>
		/// "81" follows "809": at the second character, '0' sorts before '1'.
		/// </summary>
		public static string QuestShortDescription81 { get {return Get ("QuestShortDescription81"); }}
		/// <summary>
		/// This is the last entry in the class body. New keys that sort after "810" as strings,
		/// such as "811" or "82", belong below it to keep the order. Each new entry needs the same
		/// shape: a get-only property whose literal matches its name exactly.
		/// </summary>
		public static string QuestShortDescription810 { get {return Get ("QuestShortDescription810"); }}
	}
}
