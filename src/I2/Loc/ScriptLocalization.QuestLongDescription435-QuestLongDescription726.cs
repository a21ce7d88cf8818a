/*
 * Exposes one read-only static string property for each quest long description, and each property
 * passes a fixed term key to Get and returns whatever that call yields when it is read. The class
 * has no fields and caches nothing, so every read runs the lookup again and reflects the language
 * in effect at that moment. Members are ordered by comparing their keys as text rather than as
 * numbers, so short numbers such as 45, 5, 6 and 7 appear among the three-digit ones.
 */
using I2.Loc;

namespace I2.Loc
{
    public static partial class ScriptLocalization
    {
        /// <summary>
        /// The property name and the key string in its getter match only by convention, and nothing
        /// checks one against the other. Renaming QuestLongDescription435 leaves the key
        /// "QuestLongDescription435" as it is. Editing only the key makes this property return
        /// another quest's text under its old name.
        /// </summary>
        public static string QuestLongDescription435
        {
            // The getter is expression-bodied, so every read calls Get again. A caller that copies
            // the result into a field keeps the text in the language that was current when it read
            // it, and that copy won't follow a later language switch unless the caller reads the
            // property again.
            get => Get("QuestLongDescription435");
        }

        /// <summary>
        /// The key is a plain string literal, so the compiler can't tell whether a term with that
        /// name exists. A misspelled key still builds and only shows up at runtime, as whatever Get
        /// gives back for a term it can't resolve.
        /// </summary>
        public static string QuestLongDescription436
        {
            // Getters for 435 through 449 are read in numeric order. Their keys differ only in the
            // last digit, and that digit also decides their position in the text ordering.
            get => Get("QuestLongDescription436");
        }

        public static string QuestLongDescription437
        {
            get => Get("QuestLongDescription437");
        }

        public static string QuestLongDescription438
        {
            get => Get("QuestLongDescription438");
        }

        /// <summary>
        /// No setter is declared, so assigning to this property or any of its neighbours fails to
        /// compile. The displayed text can be changed only through the term data that Get reads,
        /// not from script code.
        /// </summary>
        public static string QuestLongDescription439
        {
            get => Get("QuestLongDescription439");
        }

        public static string QuestLongDescription440
        {
            get => Get("QuestLongDescription440");
        }

        public static string QuestLongDescription441
        {
            get => Get("QuestLongDescription441");
        }

        public static string QuestLongDescription442
        {
            get => Get("QuestLongDescription442");
        }

        public static string QuestLongDescription443
        {
            get => Get("QuestLongDescription443");
        }

        /// <summary>
        /// The quest number is only part of an identifier, not an index. Code that holds a quest
        /// number at runtime can't select one of these properties by that number without its own
        /// switch or mapping from number to property.
        /// </summary>
        public static string QuestLongDescription444
        {
            get => Get("QuestLongDescription444");
        }

        public static string QuestLongDescription445
        {
            get => Get("QuestLongDescription445");
        }

        public static string QuestLongDescription446
        {
            get => Get("QuestLongDescription446");
        }

        public static string QuestLongDescription447
        {
            get => Get("QuestLongDescription447");
        }

        public static string QuestLongDescription448
        {
            get => Get("QuestLongDescription448");
        }

        public static string QuestLongDescription449
        {
            get => Get("QuestLongDescription449");
        }

        /// <summary>
        /// Entry 45 comes after 449 because the keys are compared character by character. After the
        /// shared "QuestLongDescription4", the next character is '5' here and '4' in 449, and '5'
        /// sorts higher, so 45 lands between 449 and 450.
        /// </summary>
        public static string QuestLongDescription45
        {
            get => Get("QuestLongDescription45");
        }

        /// <summary>
        /// Entry 450 follows 45 because "QuestLongDescription45" is a prefix of
        /// "QuestLongDescription450", and a shorter string that is a prefix of a longer one sorts
        /// first. So 45 is placed directly before the 450 to 459 block.
        /// </summary>
        public static string QuestLongDescription450
        {
            get => Get("QuestLongDescription450");
        }

        public static string QuestLongDescription451
        {
            get => Get("QuestLongDescription451");
        }

        public static string QuestLongDescription452
        {
            get => Get("QuestLongDescription452");
        }

        public static string QuestLongDescription453
        {
            get => Get("QuestLongDescription453");
        }

        public static string QuestLongDescription454
        {
            get => Get("QuestLongDescription454");
        }

        public static string QuestLongDescription455
        {
            get => Get("QuestLongDescription455");
        }

        public static string QuestLongDescription456
        {
            get => Get("QuestLongDescription456");
        }

        public static string QuestLongDescription457
        {
            get => Get("QuestLongDescription457");
        }

        public static string QuestLongDescription458
        {
            get => Get("QuestLongDescription458");
        }

        public static string QuestLongDescription459
        {
            get => Get("QuestLongDescription459");
        }

        /// <summary>
        /// Entry 46 follows the same rule as 45. Its third digit position is empty, so it comes
        /// after 459, where '6' beats '5' in the second digit. It comes before 460, of which its
        /// key is a prefix.
        /// </summary>
        public static string QuestLongDescription46
        {
            get => Get("QuestLongDescription46");
        }

        /// <summary>
        /// Where an entry sits in the class has no effect on what it returns. Placing a new entry
        /// in the text-sorted slot only keeps the list easy to scan and is not needed to build or
        /// run.
        /// </summary>
        public static string QuestLongDescription460
        {
            get => Get("QuestLongDescription460");
        }

        public static string QuestLongDescription461
        {
            get => Get("QuestLongDescription461");
        }

        public static string QuestLongDescription462
        {
            get => Get("QuestLongDescription462");
        }

        public static string QuestLongDescription463
        {
            get => Get("QuestLongDescription463");
        }

        public static string QuestLongDescription464
        {
            get => Get("QuestLongDescription464");
        }

        public static string QuestLongDescription465
        {
            get => Get("QuestLongDescription465");
        }

        public static string QuestLongDescription466
        {
            get => Get("QuestLongDescription466");
        }

        public static string QuestLongDescription467
        {
            get => Get("QuestLongDescription467");
        }

        public static string QuestLongDescription468
        {
            get => Get("QuestLongDescription468");
        }

        public static string QuestLongDescription469
        {
            get => Get("QuestLongDescription469");
        }

        /// <summary>
        /// Entry 47 is placed between 469 and 470 by the same character-by-character comparison.
        /// The '7' outranks the '6' of 469, and its key is a prefix of 470's key.
        /// </summary>
        public static string QuestLongDescription47
        {
            get => Get("QuestLongDescription47");
        }

        /// <summary>
        /// All of these properties are members of a static partial class, so they are read through
        /// the type name, with no instance. Any other declaration of ScriptLocalization that adds a
        /// member with one of these names causes a duplicate-member compile error.
        /// </summary>
        public static string QuestLongDescription470
        {
            get => Get("QuestLongDescription470");
        }

        public static string QuestLongDescription471
        {
            get => Get("QuestLongDescription471");
        }

        public static string QuestLongDescription472
        {
            get => Get("QuestLongDescription472");
        }

        public static string QuestLongDescription473
        {
            get => Get("QuestLongDescription473");
        }

        public static string QuestLongDescription474
        {
            get => Get("QuestLongDescription474");
        }

        public static string QuestLongDescription475
        {
            get => Get("QuestLongDescription475");
        }

        public static string QuestLongDescription476
        {
            get => Get("QuestLongDescription476");
        }

        public static string QuestLongDescription477
        {
            get => Get("QuestLongDescription477");
        }

        public static string QuestLongDescription478
        {
            get => Get("QuestLongDescription478");
        }

        public static string QuestLongDescription479
        {
            get => Get("QuestLongDescription479");
        }

        /// <summary>
        /// Entry 48 sits after 479 and before 480. Keys are compared as characters, so '8' in the
        /// second digit outranks the '7' of 479, and the shorter key sorts ahead of the 480 block
        /// it prefixes.
        /// </summary>
        public static string QuestLongDescription48
        {
            get => Get("QuestLongDescription48");
        }

        /// <summary>
        /// Two properties with different names could pass the same key and both would compile. Each
        /// would then return identical text, so each key string here needs to stay unique to its
        /// own property.
        /// </summary>
        public static string QuestLongDescription480
        {
            get => Get("QuestLongDescription480");
        }

        public static string QuestLongDescription481
        {
            get => Get("QuestLongDescription481");
        }

        public static string QuestLongDescription482
        {
            get => Get("QuestLongDescription482");
        }

        public static string QuestLongDescription483
        {
            get => Get("QuestLongDescription483");
        }

        public static string QuestLongDescription484
        {
            get => Get("QuestLongDescription484");
        }

        public static string QuestLongDescription485
        {
            get => Get("QuestLongDescription485");
        }

        public static string QuestLongDescription486
        {
            get => Get("QuestLongDescription486");
        }

        public static string QuestLongDescription487
        {
            get => Get("QuestLongDescription487");
        }

        public static string QuestLongDescription488
        {
            get => Get("QuestLongDescription488");
        }

        public static string QuestLongDescription489
        {
            get => Get("QuestLongDescription489");
        }

        /// <summary>
        /// Entry 49 closes the 4xx block in text order. It follows 489 because '9' outranks '8' in
        /// the second digit, and it precedes 490, whose key it prefixes.
        /// </summary>
        public static string QuestLongDescription49
        {
            get => Get("QuestLongDescription49");
        }

        public static string QuestLongDescription490
        {
            get => Get("QuestLongDescription490");
        }

        public static string QuestLongDescription491
        {
            get => Get("QuestLongDescription491");
        }

        public static string QuestLongDescription492
        {
            get => Get("QuestLongDescription492");
        }

        public static string QuestLongDescription493
        {
            get => Get("QuestLongDescription493");
        }

        public static string QuestLongDescription494
        {
            get => Get("QuestLongDescription494");
        }

        public static string QuestLongDescription495
        {
            get => Get("QuestLongDescription495");
        }

        public static string QuestLongDescription496
        {
            get => Get("QuestLongDescription496");
        }

        public static string QuestLongDescription497
        {
            get => Get("QuestLongDescription497");
        }

        public static string QuestLongDescription498
        {
            get => Get("QuestLongDescription498");
        }

        public static string QuestLongDescription499
        {
            get => Get("QuestLongDescription499");
        }

        /// <summary>
        /// Entry 5 follows 499 because, after "QuestLongDescription", its first digit '5' outranks
        /// the '4' that starts every 4xx key. Its key is a prefix of every 5xx key, so it also
        /// comes before 50 and the rest of that block.
        /// </summary>
        public static string QuestLongDescription5
        {
            get => Get("QuestLongDescription5");
        }

        /// <summary>
        /// Entry 50 comes after 5 because "QuestLongDescription5" is a prefix of its key, and it
        /// comes before 500 because its own key is a prefix of 500's key. The shortest key in each
        /// prefix chain always sorts first.
        /// </summary>
        public static string QuestLongDescription50
        {
            get => Get("QuestLongDescription50");
        }

        /// <summary>
        /// Within the 500 to 509 block the numeric and text orders match, because all these keys
        /// have the same length and differ only in the final digit.
        /// </summary>
        public static string QuestLongDescription500
        {
            get => Get("QuestLongDescription500");
        }

        public static string QuestLongDescription501
        {
            get => Get("QuestLongDescription501");
        }

        public static string QuestLongDescription502
        {
            get => Get("QuestLongDescription502");
        }

        public static string QuestLongDescription503
        {
            get => Get("QuestLongDescription503");
        }

        public static string QuestLongDescription504
        {
            get => Get("QuestLongDescription504");
        }

        public static string QuestLongDescription505
        {
            get => Get("QuestLongDescription505");
        }

        public static string QuestLongDescription506
        {
            get => Get("QuestLongDescription506");
        }

        public static string QuestLongDescription507
        {
            get => Get("QuestLongDescription507");
        }

        public static string QuestLongDescription508
        {
            get => Get("QuestLongDescription508");
        }

        public static string QuestLongDescription509
        {
            get => Get("QuestLongDescription509");
        }

        /// <summary>
        /// Entry 51 lands between 509 and 510. The '1' in the second digit beats the '0' of 509,
        /// and the shorter key sorts ahead of the 510 block it prefixes.
        /// </summary>
        public static string QuestLongDescription51
        {
            get => Get("QuestLongDescription51");
        }

        /// <summary>
        /// A quest that needs its long description on screen reads the matching property at the
        /// point of display. Reading the property again after the language changes returns the text
        /// for the new language.
        /// </summary>
        public static string QuestLongDescription510
        {
            get => Get("QuestLongDescription510");
        }

        public static string QuestLongDescription511
        {
            get => Get("QuestLongDescription511");
        }

        public static string QuestLongDescription512
        {
            get => Get("QuestLongDescription512");
        }

        public static string QuestLongDescription513
        {
            get => Get("QuestLongDescription513");
        }

        public static string QuestLongDescription514
        {
            get => Get("QuestLongDescription514");
        }

        public static string QuestLongDescription515
        {
            get => Get("QuestLongDescription515");
        }

        public static string QuestLongDescription516
        {
            get => Get("QuestLongDescription516");
        }

        public static string QuestLongDescription517
        {
            get => Get("QuestLongDescription517");
        }

        public static string QuestLongDescription518
        {
            get => Get("QuestLongDescription518");
        }

        public static string QuestLongDescription519
        {
            get => Get("QuestLongDescription519");
        }

        /// <summary>
        /// Entry 52 follows 519 and precedes 520 by the same text comparison. Each two-digit entry
        /// from 51 to 58 sits just ahead of the three-digit block it prefixes.
        /// </summary>
        public static string QuestLongDescription52
        {
            get => Get("QuestLongDescription52");
        }

        public static string QuestLongDescription520
        {
            get => Get("QuestLongDescription520");
        }

        public static string QuestLongDescription521
        {
            get => Get("QuestLongDescription521");
        }

        public static string QuestLongDescription522
        {
            get => Get("QuestLongDescription522");
        }

        public static string QuestLongDescription523
        {
            get => Get("QuestLongDescription523");
        }

        public static string QuestLongDescription524
        {
            get => Get("QuestLongDescription524");
        }

        public static string QuestLongDescription525
        {
            get => Get("QuestLongDescription525");
        }

        public static string QuestLongDescription526
        {
            get => Get("QuestLongDescription526");
        }

        public static string QuestLongDescription527
        {
            get => Get("QuestLongDescription527");
        }

        public static string QuestLongDescription528
        {
            get => Get("QuestLongDescription528");
        }

        public static string QuestLongDescription529
        {
            get => Get("QuestLongDescription529");
        }

        /// <summary>
        /// Entry 53 follows 529 because '3' outranks '2' in the second digit, and it precedes 530
        /// because its key is a prefix of 530's key.
        /// </summary>
        public static string QuestLongDescription53
        {
            get => Get("QuestLongDescription53");
        }

        public static string QuestLongDescription530
        {
            get => Get("QuestLongDescription530");
        }

        public static string QuestLongDescription531
        {
            get => Get("QuestLongDescription531");
        }

        public static string QuestLongDescription532
        {
            get => Get("QuestLongDescription532");
        }

        public static string QuestLongDescription533
        {
            get => Get("QuestLongDescription533");
        }

        public static string QuestLongDescription534
        {
            get => Get("QuestLongDescription534");
        }

        public static string QuestLongDescription535
        {
            get => Get("QuestLongDescription535");
        }

        public static string QuestLongDescription536
        {
            get => Get("QuestLongDescription536");
        }

        public static string QuestLongDescription537
        {
            get => Get("QuestLongDescription537");
        }

        public static string QuestLongDescription538
        {
            get => Get("QuestLongDescription538");
        }

        public static string QuestLongDescription539
        {
            get => Get("QuestLongDescription539");
        }

        /// <summary>
        /// Entry 54 is placed after 539 and before 540, following the same prefix rule as the other
        /// two-digit entries in the 5xx range.
        /// </summary>
        public static string QuestLongDescription54
        {
            get => Get("QuestLongDescription54");
        }

        public static string QuestLongDescription540
        {
            get => Get("QuestLongDescription540");
        }

        public static string QuestLongDescription541
        {
            get => Get("QuestLongDescription541");
        }

        public static string QuestLongDescription542
        {
            get => Get("QuestLongDescription542");
        }

        public static string QuestLongDescription543
        {
            get => Get("QuestLongDescription543");
        }

        public static string QuestLongDescription544
        {
            get => Get("QuestLongDescription544");
        }

        public static string QuestLongDescription545
        {
            get => Get("QuestLongDescription545");
        }

        public static string QuestLongDescription546
        {
            get => Get("QuestLongDescription546");
        }

        public static string QuestLongDescription547
        {
            get => Get("QuestLongDescription547");
        }

        public static string QuestLongDescription548
        {
            get => Get("QuestLongDescription548");
        }

        public static string QuestLongDescription549
        {
            get => Get("QuestLongDescription549");
        }

        /// <summary>
        /// Entry 55 sits between 549 and 550. Every repeated-digit case follows the same rule: the
        /// '5' beats the '4' of 549, and the shorter key sorts ahead of 550.
        /// </summary>
        public static string QuestLongDescription55
        {
            get => Get("QuestLongDescription55");
        }

        public static string QuestLongDescription550
        {
            get => Get("QuestLongDescription550");
        }

        public static string QuestLongDescription551
        {
            get => Get("QuestLongDescription551");
        }

        public static string QuestLongDescription552
        {
            get => Get("QuestLongDescription552");
        }

        public static string QuestLongDescription553
        {
            get => Get("QuestLongDescription553");
        }

        public static string QuestLongDescription554
        {
            get => Get("QuestLongDescription554");
        }

        public static string QuestLongDescription555
        {
            get => Get("QuestLongDescription555");
        }

        public static string QuestLongDescription556
        {
            get => Get("QuestLongDescription556");
        }

        public static string QuestLongDescription557
        {
            get => Get("QuestLongDescription557");
        }

        public static string QuestLongDescription558
        {
            get => Get("QuestLongDescription558");
        }

        public static string QuestLongDescription559
        {
            get => Get("QuestLongDescription559");
        }

        /// <summary>
        /// Entry 56 is placed after 559 and before 560. When adding a new two-digit entry, this
        /// pattern shows where it falls among the three-digit keys.
        /// </summary>
        public static string QuestLongDescription56
        {
            get => Get("QuestLongDescription56");
        }

        public static string QuestLongDescription560
        {
            get => Get("QuestLongDescription560");
        }

        public static string QuestLongDescription561
        {
            get => Get("QuestLongDescription561");
        }

        public static string QuestLongDescription562
        {
            get => Get("QuestLongDescription562");
        }

        public static string QuestLongDescription563
        {
            get => Get("QuestLongDescription563");
        }

        public static string QuestLongDescription564
        {
            get => Get("QuestLongDescription564");
        }

        public static string QuestLongDescription565
        {
            get => Get("QuestLongDescription565");
        }

        public static string QuestLongDescription566
        {
            get => Get("QuestLongDescription566");
        }

        public static string QuestLongDescription567
        {
            get => Get("QuestLongDescription567");
        }

        public static string QuestLongDescription568
        {
            get => Get("QuestLongDescription568");
        }

        public static string QuestLongDescription569
        {
            get => Get("QuestLongDescription569");
        }

        /// <summary>
        /// Entry 57 sits between 569 and 570 by the same character-by-character comparison of the
        /// keys.
        /// </summary>
        public static string QuestLongDescription57
        {
            get => Get("QuestLongDescription57");
        }

        public static string QuestLongDescription570
        {
            get => Get("QuestLongDescription570");
        }

        public static string QuestLongDescription571
        {
            get => Get("QuestLongDescription571");
        }

        public static string QuestLongDescription572
        {
            get => Get("QuestLongDescription572");
        }

        public static string QuestLongDescription573
        {
            get => Get("QuestLongDescription573");
        }

        public static string QuestLongDescription574
        {
            get => Get("QuestLongDescription574");
        }

        public static string QuestLongDescription575
        {
            get => Get("QuestLongDescription575");
        }

        public static string QuestLongDescription576
        {
            get => Get("QuestLongDescription576");
        }

        public static string QuestLongDescription577
        {
            get => Get("QuestLongDescription577");
        }

        public static string QuestLongDescription578
        {
            get => Get("QuestLongDescription578");
        }

        public static string QuestLongDescription579
        {
            get => Get("QuestLongDescription579");
        }

        /// <summary>
        /// Entry 58 sits between 579 and 580. Its getter, like every other getter here, does
        /// nothing but return Get's result for the literal key.
        /// </summary>
        public static string QuestLongDescription58
        {
            get => Get("QuestLongDescription58");
        }

        public static string QuestLongDescription580
        {
            get => Get("QuestLongDescription580");
        }

        public static string QuestLongDescription581
        {
            get => Get("QuestLongDescription581");
        }

        public static string QuestLongDescription582
        {
            get => Get("QuestLongDescription582");
        }

        public static string QuestLongDescription583
        {
            get => Get("QuestLongDescription583");
        }

        public static string QuestLongDescription584
        {
            get => Get("QuestLongDescription584");
        }

        public static string QuestLongDescription585
        {
            get => Get("QuestLongDescription585");
        }

        public static string QuestLongDescription586
        {
            get => Get("QuestLongDescription586");
        }

        public static string QuestLongDescription587
        {
            get => Get("QuestLongDescription587");
        }

        public static string QuestLongDescription588
        {
            get => Get("QuestLongDescription588");
        }

        public static string QuestLongDescription589
        {
            get => Get("QuestLongDescription589");
        }

        /// <summary>
        /// After 589 the next key in text order is 590. The sequence depends only on comparing the
        /// keys that are present, not on consecutive quest numbers.
        /// </summary>
        public static string QuestLongDescription590
        {
            get => Get("QuestLongDescription590");
        }

        public static string QuestLongDescription591
        {
            get => Get("QuestLongDescription591");
        }

        public static string QuestLongDescription592
        {
            get => Get("QuestLongDescription592");
        }

        public static string QuestLongDescription593
        {
            get => Get("QuestLongDescription593");
        }

        public static string QuestLongDescription594
        {
            get => Get("QuestLongDescription594");
        }

        public static string QuestLongDescription595
        {
            get => Get("QuestLongDescription595");
        }

        public static string QuestLongDescription596
        {
            get => Get("QuestLongDescription596");
        }

        public static string QuestLongDescription597
        {
            get => Get("QuestLongDescription597");
        }

        public static string QuestLongDescription598
        {
            get => Get("QuestLongDescription598");
        }

        public static string QuestLongDescription599
        {
            get => Get("QuestLongDescription599");
        }

        /// <summary>
        /// Entry 6 follows 599 because its first digit '6' outranks the '5' that starts every 5xx
        /// key. It comes before 60 and 600 because its key is a prefix of both.
        /// </summary>
        public static string QuestLongDescription6
        {
            get => Get("QuestLongDescription6");
        }

        /// <summary>
        /// Entry 60 is placed after 6 and before 600. This is the same three-step prefix chain as
        /// 5, 50 and 500 earlier in the class.
        /// </summary>
        public static string QuestLongDescription60
        {
            get => Get("QuestLongDescription60");
        }

        /// <summary>
        /// The 600 to 609 block is in plain numeric order. Its keys have equal length and differ
        /// only in the final digit, so the text and numeric orderings agree.
        /// </summary>
        public static string QuestLongDescription600
        {
            get => Get("QuestLongDescription600");
        }

        public static string QuestLongDescription601
        {
            get => Get("QuestLongDescription601");
        }

        public static string QuestLongDescription602
        {
            get => Get("QuestLongDescription602");
        }

        public static string QuestLongDescription603
        {
            get => Get("QuestLongDescription603");
        }

        public static string QuestLongDescription604
        {
            get => Get("QuestLongDescription604");
        }

        public static string QuestLongDescription605
        {
            get => Get("QuestLongDescription605");
        }

        public static string QuestLongDescription606
        {
            get => Get("QuestLongDescription606");
        }

        public static string QuestLongDescription607
        {
            get => Get("QuestLongDescription607");
        }

        public static string QuestLongDescription608
        {
            get => Get("QuestLongDescription608");
        }

        public static string QuestLongDescription609
        {
            get => Get("QuestLongDescription609");
        }

        /// <summary>
        /// Entry 61 comes after 609 and before 610. The '1' in the second digit beats the '0' of
        /// 609, and the shorter key is a prefix of 610's key.
        /// </summary>
        public static string QuestLongDescription61
        {
            get => Get("QuestLongDescription61");
        }

        public static string QuestLongDescription610
        {
            get => Get("QuestLongDescription610");
        }

        public static string QuestLongDescription611
        {
            get => Get("QuestLongDescription611");
        }

        public static string QuestLongDescription612
        {
            get => Get("QuestLongDescription612");
        }

        public static string QuestLongDescription613
        {
            get => Get("QuestLongDescription613");
        }

        public static string QuestLongDescription614
        {
            get => Get("QuestLongDescription614");
        }

        public static string QuestLongDescription615
        {
            get => Get("QuestLongDescription615");
        }

        public static string QuestLongDescription616
        {
            get => Get("QuestLongDescription616");
        }

        public static string QuestLongDescription617
        {
            get => Get("QuestLongDescription617");
        }

        public static string QuestLongDescription618
        {
            get => Get("QuestLongDescription618");
        }

        public static string QuestLongDescription619
        {
            get => Get("QuestLongDescription619");
        }

        /// <summary>
        /// After 619 the next key in text order is 620. Position in this list does not have to
        /// match quest numbering for the lookup to work.
        /// </summary>
        public static string QuestLongDescription620
        {
            get => Get("QuestLongDescription620");
        }

        public static string QuestLongDescription621
        {
            get => Get("QuestLongDescription621");
        }

        public static string QuestLongDescription622
        {
            get => Get("QuestLongDescription622");
        }

        public static string QuestLongDescription623
        {
            get => Get("QuestLongDescription623");
        }

        public static string QuestLongDescription624
        {
            get => Get("QuestLongDescription624");
        }

        public static string QuestLongDescription625
        {
            get => Get("QuestLongDescription625");
        }

        public static string QuestLongDescription626
        {
            get => Get("QuestLongDescription626");
        }

        public static string QuestLongDescription627
        {
            get => Get("QuestLongDescription627");
        }

        public static string QuestLongDescription628
        {
            get => Get("QuestLongDescription628");
        }

        public static string QuestLongDescription629
        {
            get => Get("QuestLongDescription629");
        }

        /// <summary>
        /// Entry 63 follows 629 because '3' outranks '2' in the second digit, and it precedes 630,
        /// whose key begins with its own.
        /// </summary>
        public static string QuestLongDescription63
        {
            get => Get("QuestLongDescription63");
        }

        public static string QuestLongDescription630
        {
            get => Get("QuestLongDescription630");
        }

        public static string QuestLongDescription631
        {
            get => Get("QuestLongDescription631");
        }

        public static string QuestLongDescription632
        {
            get => Get("QuestLongDescription632");
        }

        public static string QuestLongDescription633
        {
            get => Get("QuestLongDescription633");
        }

        public static string QuestLongDescription634
        {
            get => Get("QuestLongDescription634");
        }

        public static string QuestLongDescription635
        {
            get => Get("QuestLongDescription635");
        }

        public static string QuestLongDescription636
        {
            get => Get("QuestLongDescription636");
        }

        public static string QuestLongDescription637
        {
            get => Get("QuestLongDescription637");
        }

        public static string QuestLongDescription638
        {
            get => Get("QuestLongDescription638");
        }

        public static string QuestLongDescription639
        {
            get => Get("QuestLongDescription639");
        }

        /// <summary>
        /// Entry 64 sits between 639 and 640, and entry 65 below sits between 649 and 650, both by
        /// the same prefix rule.
        /// </summary>
        public static string QuestLongDescription64
        {
            get => Get("QuestLongDescription64");
        }

        public static string QuestLongDescription640
        {
            get => Get("QuestLongDescription640");
        }

        public static string QuestLongDescription641
        {
            get => Get("QuestLongDescription641");
        }

        public static string QuestLongDescription642
        {
            get => Get("QuestLongDescription642");
        }

        public static string QuestLongDescription643
        {
            get => Get("QuestLongDescription643");
        }

        public static string QuestLongDescription644
        {
            get => Get("QuestLongDescription644");
        }

        public static string QuestLongDescription645
        {
            get => Get("QuestLongDescription645");
        }

        public static string QuestLongDescription646
        {
            get => Get("QuestLongDescription646");
        }

        public static string QuestLongDescription647
        {
            get => Get("QuestLongDescription647");
        }

        public static string QuestLongDescription648
        {
            get => Get("QuestLongDescription648");
        }

        public static string QuestLongDescription649
        {
            get => Get("QuestLongDescription649");
        }

        public static string QuestLongDescription65
        {
            get => Get("QuestLongDescription65");
        }

        public static string QuestLongDescription650
        {
            get => Get("QuestLongDescription650");
        }

        public static string QuestLongDescription651
        {
            get => Get("QuestLongDescription651");
        }

        public static string QuestLongDescription652
        {
            get => Get("QuestLongDescription652");
        }

        public static string QuestLongDescription653
        {
            get => Get("QuestLongDescription653");
        }

        public static string QuestLongDescription654
        {
            get => Get("QuestLongDescription654");
        }

        public static string QuestLongDescription655
        {
            get => Get("QuestLongDescription655");
        }

        public static string QuestLongDescription656
        {
            get => Get("QuestLongDescription656");
        }

        public static string QuestLongDescription657
        {
            get => Get("QuestLongDescription657");
        }

        public static string QuestLongDescription658
        {
            get => Get("QuestLongDescription658");
        }

        public static string QuestLongDescription659
        {
            get => Get("QuestLongDescription659");
        }

        /// <summary>
        /// After 659 the next key is 660, and from here through 699 only three-digit keys appear,
        /// so the text order and numeric order agree for this stretch.
        /// </summary>
        public static string QuestLongDescription660
        {
            get => Get("QuestLongDescription660");
        }

        public static string QuestLongDescription661
        {
            get => Get("QuestLongDescription661");
        }

        public static string QuestLongDescription662
        {
            get => Get("QuestLongDescription662");
        }

        public static string QuestLongDescription663
        {
            get => Get("QuestLongDescription663");
        }

        public static string QuestLongDescription664
        {
            get => Get("QuestLongDescription664");
        }

        public static string QuestLongDescription665
        {
            get => Get("QuestLongDescription665");
        }

        public static string QuestLongDescription666
        {
            get => Get("QuestLongDescription666");
        }

        public static string QuestLongDescription667
        {
            get => Get("QuestLongDescription667");
        }

        public static string QuestLongDescription668
        {
            get => Get("QuestLongDescription668");
        }

        public static string QuestLongDescription669
        {
            get => Get("QuestLongDescription669");
        }

        public static string QuestLongDescription670
        {
            get => Get("QuestLongDescription670");
        }

        public static string QuestLongDescription671
        {
            get => Get("QuestLongDescription671");
        }

        public static string QuestLongDescription672
        {
            get => Get("QuestLongDescription672");
        }

        public static string QuestLongDescription673
        {
            get => Get("QuestLongDescription673");
        }

        public static string QuestLongDescription674
        {
            get => Get("QuestLongDescription674");
        }

        public static string QuestLongDescription675
        {
            get => Get("QuestLongDescription675");
        }

        public static string QuestLongDescription676
        {
            get => Get("QuestLongDescription676");
        }

        public static string QuestLongDescription677
        {
            get => Get("QuestLongDescription677");
        }

        public static string QuestLongDescription678
        {
            get => Get("QuestLongDescription678");
        }

        public static string QuestLongDescription679
        {
            get => Get("QuestLongDescription679");
        }

        public static string QuestLongDescription680
        {
            get => Get("QuestLongDescription680");
        }

        public static string QuestLongDescription681
        {
            get => Get("QuestLongDescription681");
        }

        public static string QuestLongDescription682
        {
            get => Get("QuestLongDescription682");
        }

        public static string QuestLongDescription683
        {
            get => Get("QuestLongDescription683");
        }

        public static string QuestLongDescription684
        {
            get => Get("QuestLongDescription684");
        }

        public static string QuestLongDescription685
        {
            get => Get("QuestLongDescription685");
        }

        public static string QuestLongDescription686
        {
            get => Get("QuestLongDescription686");
        }

        public static string QuestLongDescription687
        {
            get => Get("QuestLongDescription687");
        }

        public static string QuestLongDescription688
        {
            get => Get("QuestLongDescription688");
        }

        public static string QuestLongDescription689
        {
            get => Get("QuestLongDescription689");
        }

        public static string QuestLongDescription690
        {
            get => Get("QuestLongDescription690");
        }

        public static string QuestLongDescription691
        {
            get => Get("QuestLongDescription691");
        }

        public static string QuestLongDescription692
        {
            get => Get("QuestLongDescription692");
        }

        public static string QuestLongDescription693
        {
            get => Get("QuestLongDescription693");
        }

        public static string QuestLongDescription694
        {
            get => Get("QuestLongDescription694");
        }

        public static string QuestLongDescription695
        {
            get => Get("QuestLongDescription695");
        }

        public static string QuestLongDescription696
        {
            get => Get("QuestLongDescription696");
        }

        public static string QuestLongDescription697
        {
            get => Get("QuestLongDescription697");
        }

        public static string QuestLongDescription698
        {
            get => Get("QuestLongDescription698");
        }

        public static string QuestLongDescription699
        {
            get => Get("QuestLongDescription699");
        }

        /// <summary>
        /// Entry 7 follows 699 because its first digit '7' outranks the '6' that starts every 6xx
        /// key. It precedes 700 because "QuestLongDescription7" is a prefix of every 7xx key.
        /// </summary>
        public static string QuestLongDescription7
        {
            get => Get("QuestLongDescription7");
        }

        /// <summary>
        /// Entries 700 through 719 run in numeric order because their keys are all the same length.
        /// </summary>
        public static string QuestLongDescription700
        {
            get => Get("QuestLongDescription700");
        }

        public static string QuestLongDescription701
        {
            get => Get("QuestLongDescription701");
        }

        public static string QuestLongDescription702
        {
            get => Get("QuestLongDescription702");
        }

        public static string QuestLongDescription703
        {
            get => Get("QuestLongDescription703");
        }

        public static string QuestLongDescription704
        {
            get => Get("QuestLongDescription704");
        }

        public static string QuestLongDescription705
        {
            get => Get("QuestLongDescription705");
        }

        public static string QuestLongDescription706
        {
            get => Get("QuestLongDescription706");
        }

        public static string QuestLongDescription707
        {
            get => Get("QuestLongDescription707");
        }

        public static string QuestLongDescription708
        {
            get => Get("QuestLongDescription708");
        }

        public static string QuestLongDescription709
        {
            get => Get("QuestLongDescription709");
        }

        public static string QuestLongDescription710
        {
            get => Get("QuestLongDescription710");
        }

        public static string QuestLongDescription711
        {
            get => Get("QuestLongDescription711");
        }

        public static string QuestLongDescription712
        {
            get => Get("QuestLongDescription712");
        }

        public static string QuestLongDescription713
        {
            get => Get("QuestLongDescription713");
        }

        public static string QuestLongDescription714
        {
            get => Get("QuestLongDescription714");
        }

        public static string QuestLongDescription715
        {
            get => Get("QuestLongDescription715");
        }

        public static string QuestLongDescription716
        {
            get => Get("QuestLongDescription716");
        }

        public static string QuestLongDescription717
        {
            get => Get("QuestLongDescription717");
        }

        public static string QuestLongDescription718
        {
            get => Get("QuestLongDescription718");
        }

        public static string QuestLongDescription719
        {
            get => Get("QuestLongDescription719");
        }

        /// <summary>
        /// Entry 72 is placed after 719 and before 720. The '2' in the second digit outranks the
        /// '1' of 719, and the shorter key sorts ahead of the 720 block.
        /// </summary>
        public static string QuestLongDescription72
        {
            get => Get("QuestLongDescription72");
        }

        /// <summary>
        /// Keys 720 through 726 close the class in numeric order. A new entry 727 would go after
        /// 726, while a new entry 8 would go after every 7xx key, since '8' outranks '7'.
        /// </summary>
        public static string QuestLongDescription720
        {
            get => Get("QuestLongDescription720");
        }

        public static string QuestLongDescription721
        {
            get => Get("QuestLongDescription721");
        }

        public static string QuestLongDescription722
        {
            get => Get("QuestLongDescription722");
        }

        public static string QuestLongDescription723
        {
            get => Get("QuestLongDescription723");
        }

        public static string QuestLongDescription724
        {
            get => Get("QuestLongDescription724");
        }

        public static string QuestLongDescription725
        {
            get => Get("QuestLongDescription725");
        }

        /// <summary>
        /// Adding an entry needs both a property here and a term whose name exactly matches the new
        /// key string. Without that term the property still compiles, but at runtime it returns
        /// whatever Get yields for a term it can't resolve.
        /// </summary>
        public static string QuestLongDescription726
        {
            get => Get("QuestLongDescription726");
        }
    }
}
