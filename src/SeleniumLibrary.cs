/*
 * Counts tr or option descendants of the first element matching an id, giving 0 when none matches,
 * and checks those counts in NUnit tests. Setup starts Firefox with a 30-second implicit wait
 * before each test; each test then navigates, wraps the driver in SeleniumHelpers and asserts a
 * count.
 */
using System;
using System.Linq;
using NUnit.Framework;
using OpenQA.Selenium;
using OpenQA.Selenium.Firefox;

namespace Selenium.Examples
{
    public class SeleniumHelpers
    {
        private readonly IWebDriver _driver;
        public SeleniumHelpers(IWebDriver driver)
        {
            _driver = driver;
        }

        /// <summary>
        /// An absent id makes FindElements return an empty list, so FirstOrDefault gives 0; ".//tr"
        /// counts rows at any depth, nested tables included.
        /// </summary>
        public int GetNumberOfRowsInTable(string tableId)
        {
            return _driver.FindElements(By.Id(tableId))
                .Select(webElement => webElement.FindElements(By.XPath(".//tr")))
                .Select(rows => rows.Count)
                .FirstOrDefault();
        }

        /// <summary>
        /// Counts every descendant option, including those inside optgroup elements.
        /// </summary>
        public int GetNumberOfOptionsInSelect(string selectId)
        {
            return _driver.FindElements(By.Id(selectId))
                .Select(webElement => webElement.FindElements(By.XPath(".//option")))
                .Select(options => options.Count)
                .FirstOrDefault();
        }
    }

    public class Tests
    {
        private FirefoxDriver _driver;
        private SeleniumHelpers _seleniumHelpers;

        [SetUp]
        public void Setup()
        {
            _driver = new FirefoxDriver();
            // This wait also delays FindElements on an absent id, so the missing-table test can
            // take up to 30 seconds.
            _driver.Manage().Timeouts().ImplicitWait = TimeSpan.FromSeconds(30);
        }

        [Test]
        public void NotifyTable_NumberOfRows_ShouldEqualTwo()
        {
            _driver.Navigate().GoToUrl("http://www.sample-site.example");
            _seleniumHelpers = new SeleniumHelpers(_driver);

            var rows = _seleniumHelpers.GetNumberOfRowsInTable("notify-table");
            Assert.That(rows, Is.EqualTo(2));
        }

        [Test]
        public void SelectList_NumberOfOptions_ShouldEqualFour()
        {
            _driver.Navigate().GoToUrl("http://sample-site.example/select.html");
            _seleniumHelpers = new SeleniumHelpers(_driver);

            var options = _seleniumHelpers.GetNumberOfOptionsInSelect("CarList");
            Assert.That(options, Is.EqualTo(4));
        }

        [Test]
        public void MissingTable_NumberOfRows_ShouldEqualZero()
        {
            _driver.Navigate().GoToUrl("http://www.sample-site.example");
            _seleniumHelpers = new SeleniumHelpers(_driver);

            // Expects 0 from the helper's FirstOrDefault when no element matches.
            var rows = _seleniumHelpers.GetNumberOfRowsInTable("missing-table");
            Assert.That(rows, Is.EqualTo(0));
        }
    }
}
