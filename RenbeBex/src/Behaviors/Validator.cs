/*
 * Validation predicates for form input: Saudi mobile and landline numbers, email, URL, IBAN,
 * national ID, numbers, percentages, SMS codes, passwords and dates. Most checks are Func<string,
 * bool> properties or static bool methods built on shared precompiled Regex fields, and the regex
 * fields declared further down are safe to reference because the lambdas read them only when
 * invoked. IsFilled acts as the common gate: "NotNull" variants reject blank input, while
 * "Null"/"Nullable" variants accept empty input and validate only non-empty text.
 */
using System.Text.RegularExpressions;

namespace RenbeBex.Behaviors
{
    using System;
    using System.Text;
    using RenbeBex.MarkupExtension;

    public static class Validator
    {
        private static readonly Regex MailRegex = new Regex(@"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
        /// <summary>
        /// Ten digits in total, with the first being 1 or 2; Western and Arabic-Indic digits are
        /// both allowed.
        /// </summary>
        private static readonly Regex NationalIdRegex = new Regex(@"^[12١٢][0123456789٠١٢٣٤٥٦٧٨٩]{9}$");
        private static readonly Regex UrlRegex = new Regex(@"^http(s)?://([\w-]+.)+[\w-]+(/[\w- ./?%&=])?$");
        /// <summary>
        /// Accepts 8 to 15 digits only, so a leading plus sign or separators fail.
        /// </summary>
        private static readonly Regex InternationalMobileRegex = new Regex(@"^[0123456789٠١٢٣٤٥٦٧٨٩]{8,15}$");

        /// <summary>
        /// The prefix is optional (an empty alternative, 0, or 966), followed by an operator code
        /// 50 or 53–59 and then seven digits. For example, "0501234567", "966501234567" and
        /// "501234567" all match.
        /// </summary>
        private static readonly Regex MobileRegex = new Regex(
            @"^([0٠]?|(966))((50|53|54|55|56|57|58|59)|(٥٠|٥٣|٥٤|٥٥|٥٦|٥٧|٥٨|٥٩))[0123456789٠١٢٣٤٥٦٧٨٩]{7}$");

        public static Func<string, bool> NotNullValidSaudiMobileNumber => input =>
            IsFilled(input) && MobileRegex.IsMatch(input);

        public static Func<string, bool> NotNullValidSaudiMobileNumberWith966 => input =>
            IsFilled(input) && MobileWith966Regex.IsMatch(input);

        public static bool CheckNotNullValidSaudiMobileNumber(string number) =>
            IsFilled(number) && MobileRegex.IsMatch(number);

        /// <summary>
        /// Only null or empty input is accepted outright; whitespace-only input falls through to
        /// the regex and fails, unlike IsFilled-based checks.
        /// </summary>
        public static bool CheckNullValidSaudiMobileNumberWith966(string number)
        {
            if(string.IsNullOrEmpty(number))
                return true;

            return MobileWith966Regex.IsMatch(number);
        }

        public static bool CheckNullValidSaudiMobileNumber(string number)
        {
            if (string.IsNullOrEmpty(number))
                return true; 

            return MobileRegex.IsMatch(number);
        }

        public static bool CheckNotNullValidPhoneNumber(string number)
        {
            return !string.IsNullOrWhiteSpace(number) && PhoneRegex.IsMatch(number);
        }

        public static bool CheckEnglishInput(string value) =>
            IsFilled(value) && EnglishInputRegex.IsMatch(value);

        /// <summary>
        /// Anything not entirely within the English ranges counts as Arabic here, so any other
        /// non-ASCII character also makes this pass.
        /// </summary>
        public static bool CheckArabicInput(string value) =>
            IsFilled(value) && !EnglishInputRegex.IsMatch(value);

        /// <summary>
        /// Returns an empty string on success, otherwise the message of the first failing rule; a
        /// null value throws on Length.
        /// </summary>
        public static string CheckValidPassword(string value)
        {
            if (value.Length < 10)
                return "كلمة المرور قصيرة ( اقل من 10 خانات )";

            if (!Regex.IsMatch(value, "[a-zA-Z]"))
                return "كلمة المرور يجب تحتوي على أحرف انجليزية";
            return "";
        }


        /// <summary>
        /// There is no IsFilled guard, so null reaches Regex.IsMatch, which throws
        /// ArgumentNullException.
        /// </summary>
        public static Func<string, bool> ValidSaudiMobileNumber => input => MobileRegex.IsMatch(input);

        private static readonly Regex MobileWith966Regex = new Regex(
            @"^(966)((50|53|54|55|56|57|58|59)|(٥٠|٥٣|٥٤|٥٥|٥٦|٥٧|٥٨|٥٩))[0123456789٠١٢٣٤٥٦٧٨٩]{7}$");

        private static readonly Regex PhoneRegex = new Regex(
            @"^[0٠]((11|12|13|14|15|16|17|18|19)|(١١|١٢|١٣|١٤|١٥|١٦|١٧|١٨|١٩))[0123456789٠١٢٣٤٥٦٧٨٩]{7}$");

        /// <summary>
        /// Allows U+0000–U+0080 plus the General Punctuation block U+2000–U+206F, so text with
        /// typographic dashes or zero-width marks still counts as English.
        /// </summary>
        private static readonly Regex EnglishInputRegex = new Regex(@"^([\u0000-\u0080]|[\u2000-\u206f])+$");

        public static Func<string, bool> ValidInternationalMobileNumber => input =>
            IsFilled(input) && InternationalMobileRegex.IsMatch(input);

        public static Func<string, bool> ValidEnglishInput => input => IsFilled(input) && EnglishInputRegex.IsMatch(input);

        public static Func<string, bool> ValidArabicInput => input =>
            IsFilled(input) && !EnglishInputRegex.IsMatch(input);
        /// <summary>
        /// Rejects null, empty and whitespace-only strings.
        /// </summary>
        public static Func<string, bool> IsFilled => input => !string.IsNullOrWhiteSpace(input);

        public static Func<string, bool> NullablePhoneNumber => input =>
            string.IsNullOrEmpty(input) || MobileRegex.IsMatch(input);

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so empty input passes and anything else needs both the
        /// regex match and no trailing dot.
        /// </summary>
        public static Func<string, bool> NullableEmail => input =>
            string.IsNullOrEmpty(input) || MailRegex.IsMatch(input) && !input.EndsWith(".");

        public static Func<string, bool> NotNullNumber => input =>
            IsFilled(input) && double.TryParse(input, out var result) && result > -1;



        /// <summary>
        /// The exact text "0.00" is rejected before conversion, yet "0" and "0.0" pass. Because of
        /// the &gt; -1 test, "-0.5" passes too, since -0.5 &gt; -1.
        /// </summary>
        public static Func<string, bool> IsNumber => input =>
        {
            if (input != null && input == "0.00")
                return false;

            input = input?.ConvertArabicNumbersToEnglish();
            return (IsFilled(input) && double.TryParse(input, out var result) && result > -1);
        };

        /// <summary>
        /// Empty input is allowed; otherwise the value must lie in (-1, 100].
        /// </summary>
        public static Func<string, bool> IsDegree => input =>
            !IsFilled(input) || double.TryParse(input, out var result) && result > -1 && result <= 100;

        /// <summary>
        /// The upper bound is &lt; 101, so for example 100.5 passes.
        /// </summary>
        public static Func<string, bool> ValidPercentage => input =>
            IsFilled(input) && double.TryParse(input, out var result) && result > -1 && result < 101;

        public static Func<string, bool> NationalIdNumber => input =>
        {
            if (!IsFilled(input))
                return false;

            // Trimming happens before the length check, so " 1234567890 " is validated as ten
            // characters.
            input = input.Trim();
            return IsValidNid(input);
        };

        /// <summary>
        /// Null, zero and negative values all return false.
        /// </summary>
        public static Func<int?, bool> NotEmptyNumber => input =>
        {
            if (input.HasValue)
            {
                var intVal = input;

                if (intVal > 0) //if digit is valid number
                    return true;
            }

            return false;
        };



        /// <summary>
        /// The method group is converted to a new delegate on each property read.
        /// </summary>
        public static Func<string, bool> ValidSmsFourDigits => ValidSmsCode;

        public static bool ValidSmsCode(string input)
        {
            var isInt = long.TryParse(input, out var value);
            if (isInt)
            {
                // The range is 1000–9999 inclusive. "0123" parses to 123 and fails, while " 1234 "
                // passes because long.TryParse allows surrounding whitespace.
                isInt &= value >= 1000 && !(value > 9999);
            }

            return isInt;
        }

        public static Func<string, bool> ValidPassword => input => IsFilled(input);

   

        public static Func<string, bool> ValidEmailAddress => email =>
            IsFilled(email) && MailRegex.IsMatch(email) && !email.EndsWith(".");

        /// <summary>
        /// Blank input passes. Otherwise the number must be 0, then an area code 11–19, then seven
        /// digits, for example "0112345678".
        /// </summary>
        public static Func<string, bool> ValidPhoneNumber => input
            => string.IsNullOrWhiteSpace(input) || PhoneRegex.IsMatch(input);

        public static Func<string, bool> NotNullValidPhoneNumber => input
            => !string.IsNullOrWhiteSpace(input) && PhoneRegex.IsMatch(input);

        /// <summary>
        /// DateTime.Today is midnight, so a time earlier today (today 08:00) is not before Today
        /// and fails here, yet it passes ValidFutureDate.
        /// </summary>
        public static bool ValidPastDate(DateTime? date)
            => date.HasValue && date != default(DateTime) && date < DateTime.Today;

        public static bool ValidFutureDate(DateTime? date)
            => date.HasValue && date != default(DateTime) && date > DateTime.Today;

        /// <summary>
        /// The comparison uses lifted nullable operators; startDate is null-checked first so the
        /// result is false rather than relying on null comparisons.
        /// </summary>
        public static bool ValidAfterDate(DateTime? date, DateTime? startDate)
            => date.HasValue && date != default(DateTime) && startDate != null && date > startDate;

        public static bool ValidAfterOrEqualDate(DateTime? date, DateTime? startDate)
            => date.HasValue && date != default(DateTime) && startDate != null && date >= startDate;

        public static bool ValidDate(DateTime? date)
            => date.HasValue && date != default(DateTime);

        public static bool IsValidIbanNumber(string ibanNumber)
        {
            //Check for null
            if (ibanNumber == null)
            {
                return false;
            }

            // Upper-casing before the character check lets lowercase IBANs through.
            ibanNumber = ibanNumber.ToUpper();
            string final;

            if (string.IsNullOrEmpty(ibanNumber))
                return false;

            //Check to see if ibanNumber contains any other character except Digit and Alphabet
            if (!Regex.IsMatch(ibanNumber, "^[A-Z0-9 ]+$"))
            {
                return false;
            }
            else
            {
                //Remove any spaces
                ibanNumber = ibanNumber.Replace(" ", string.Empty);

                // Strings shorter than four characters are rejected, since the rotation below
                // needs four characters to move.
                if (ibanNumber.Length < 4)
                    return false;

                //Move the four initial characters to the end of the string
                string ibanTemp = ibanNumber.Substring(4, ibanNumber.Length - 4) + ibanNumber.Substring(0, 4);

                // Replace each letter in the string with two digits
                //thereby expanding the string, where A = 10, B = 11, ..., Z = 35
                StringBuilder returnResultStringBuilder = new StringBuilder();
                foreach (char c in ibanTemp)
                {
                    int charValue;

                    if (char.IsLetter(c))
                    {
                        // 'A' is 65, so 65 - 55 = 10 and 'Z' becomes 35.
                        charValue = (int)c - 55;
                    }
                    else
                    {
                        charValue = int.Parse(c.ToString());
                    }

                    // Appending the int writes one or two digits, which expands the string.
                    returnResultStringBuilder.Append(charValue);
                }

                //Check if the remainder of the division is 1
                final = returnResultStringBuilder.ToString();
                // Reducing mod 97 one digit at a time keeps checkSum below 97 * 10 + 9, so the
                // number, possibly hundreds of digits long, never overflows an int. For example,
                // the digits "123" give 1 → 12 → 123 % 97 = 26.
                int checkSum = int.Parse(final.Substring(0, 1));

                for (int i = 1; i < final.Length; i++)
                {
                    int v = int.Parse(final.Substring(i, 1));
                    checkSum *= 10;
                    checkSum += v;

                    checkSum %= 97;
                }

                // A valid IBAN leaves remainder 1 under the mod-97 rule.
                return checkSum == 1;
            }
        }

        public static bool IsValidNid(string identity)
        {
            try
            {
                // A null identity throws here and is turned into false by the catch.
                if (identity.Length != 10)
                    return false;

                if (!IsNumber(identity))
                    return false;
                
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool ValidUrl(string url)
        {
            if (url == null)
                return false;
            // Requires a run of 2–256 allowed characters, then a dot and 2–6 lowercase letters,
            // then optional path characters.
            return Regex.IsMatch(url,
                @"^[(http(s)?):\/\/(www\.)?a-zA-Z0-9@:%._\+~#=]{2,256}\.[a-z]{2,6}\b([-a-zA-Z0-9@:%_\+.~#?&//=]*)$");
        }
    }
}
